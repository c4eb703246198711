/*
 * Drives the game's ad, store, Play Games and internet-probe paths through taps, then checks
 * lives, flags, saved data and on-screen text. Switches such as Advertisement.Result,
 * StoreInventory.MarketPays and PlayGamesPlatform.RefuseSignIn steer how those services answer, so
 * each is set before the taps that should see it. Probe runs a one-shot local HTTP server so
 * GetHtmlFromUri can be checked against chosen status lines and bodies.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using GooglePlayGames;
using Soomla.Store;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class ServiceTests : Play
{
    [Fact]
    public void ARewardedVideoGivesFiveLives()
    {
        LaunchWith(d => { });
        Do("tap tch_startgame", "wait 1", "tap sv_arrow_right", "wait 0.5", "tap sv_play_button", "wait 1");
        // Vehicle 2 has no lives, so play opens a dialog instead of a round, and closing the
        // dialog returns to vehicle selection.
        Assert.Equal("dialog_window", interface_controller.Instance.currentInterf);
        Do("tap dialog_close", "wait 1");
        Assert.Equal("select_vehicle", interface_controller.Instance.currentInterf);
        Assert.Equal(0, interface_controller.Instance.lives[2]);
        // A skipped ad must grant nothing, leave the count at 0 and clear onAds.
        Advertisement.Result = ShowResult.Skipped;
        Do("tap sv_play_button", "wait 1", "tap dialog_ok_button", "wait 1");
        Assert.Equal(0, interface_controller.Instance.lives[2]);
        Assert.False(interface_controller.Instance.onAds);
        // Only a finished ad grants the five lives, which then show on the vehicle label and in
        // the saved data.
        Advertisement.Result = ShowResult.Finished;
        Do("tap sv_play_button", "wait 1", "tap dialog_ok_button", "wait 1");
        Shows("ad rewardedVideo: Finished");
        Shows("[txt_vehicle_live_number_2] 5");
        Assert.Equal(5, saveLoad.Load().lives[2]);
        Assert.Equal("select_vehicle", interface_controller.Instance.currentInterf);
        // With lives available, the same play button now starts a round.
        Do("tap sv_play_button", "wait 3");
        Assert.True(game_init.gameIsStarted);
        NoErrors();
    }

    [Fact]
    public void TheStoreAnswersUnpaidUnlessATestMakesItPay()
    {
        LaunchWith(d => { });
        // The market does not pay by default, so both unlock taps leave every slot unchanged and
        // tank02 reports not paid.
        Do("tap tch_startgame", "wait 1", "tap vehicle_unlock_2", "tap vehicle_unlock_3");
        Shows("market: tank02 not paid");
        Assert.Equal(new[] { 0, -1, 0, 0 }, interface_controller.Instance.lives);
        // Once paying, buying tank03 sets slot 3 to -1, shown by infinite_lives_3 and saved, while
        // slot 2 stays 0.
        StoreInventory.MarketPays = true;
        Do("tap vehicle_unlock_3");
        Shows("[debug_text] purchased OnItemPurchased: tank03");
        Assert.Equal(-1, interface_controller.Instance.lives[3]);
        Assert.Equal(-1, saveLoad.Load().lives[3]);
        Assert.True(Active("infinite_lives_3"));
        Assert.Equal(0, interface_controller.Instance.lives[2]);
    }

    /// <summary>
    /// A catalogue with no currencies, goods, packs or categories, so no item can be found in it.
    /// </summary>
    class EmptyCatalogue : IStoreAssets
    {
        public int GetVersion() => 1;
        public VirtualCurrency[] GetCurrencies() => new VirtualCurrency[0];
        public VirtualGood[] GetGoods() => new VirtualGood[0];
        public VirtualCurrencyPack[] GetCurrencyPacks() => new VirtualCurrencyPack[0];
        public VirtualCategory[] GetCategories() => new VirtualCategory[0];
    }

    [Fact]
    public void AStoreErrorShowsInDebugText()
    {
        LaunchWith(d => { });
        // Reinitializing with the empty catalogue makes the tank02 unlock report a missing item in
        // debug_text, and no errors are logged.
        SoomlaStore.Initialize(new EmptyCatalogue());
        Do("tap tch_startgame", "wait 1", "tap vehicle_unlock_2");
        Shows("[debug_text] SOOMLA/UNITY: The store holds no item tank02");
        NoErrors();
    }

    [Fact]
    public void PlayGamesSignsInReportsAndPosts()
    {
        // Under the default launch, starting the game signs in and sets gpgsOn both live and in
        // the saved data.
        Launch();
        Do("tap tch_startgame", "wait 1.5");
        Shows("[debug_text] GPGS auth ok");
        Assert.True(interface_controller.Instance.gpgsOn);
        Assert.True(saveLoad.Load().gpgsOn);
        game_init.tutorialCompleted = true;
        Do("tap sv_play_button", "wait 3");
        interface_controller.Instance.achievement("ach_smashed");
        Do("tap pause_button", "tap tch_exitGame", "wait 2", "tap gpgs_achievements", "wait 1", "tap gpgs_ratings", "wait 1");
        Shows("Play Games achievements: ACHIEVEMENT_ID_SMASHED");
        Shows("Play Games leaderboards: LEADERBOARD_ID " + game_init.score_int);

        // Each tap on tch_GPGS flips the flag: off, on, then off again.
        Do("tap ms_ok_button", "wait 1", "tap sv_close", "wait 1", "tap tch_options", "wait 1", "tap tch_GPGS", "wait 0.2");
        Shows("[txt_gpgson] PLAY GAMES: OFF");
        Assert.False(interface_controller.Instance.gpgsOn);
        Do("tap tch_GPGS", "wait 0.2");
        Shows("[txt_gpgson] PLAY GAMES: ON");
        Do("tap tch_GPGS", "wait 0.2");
        Assert.False(interface_controller.Instance.gpgsOn);
        Do("tap options_close", "wait 1", "tap tch_startgame", "wait 1", "tap sv_play_button", "wait 3");
        // With Play Games off, an achievement earned in this round must not appear on the Play
        // Games achievements screen.
        interface_controller.Instance.achievement("ach_rocket_shot");
        Do("tap pause_button", "tap tch_exitGame", "wait 2", "tap gpgs_achievements", "wait 0.5");
        Shows("[debug_text] GPGS auth ok");
        Assert.DoesNotContain("ACHIEVEMENT_ID_ROCKET_SHOT", Screen);
        NoErrors();
    }

    [Fact]
    public void ARefusedOrFailedSignInLeavesPlayGamesOff()
    {
        Launch();
        PlayGamesPlatform.RefuseSignIn = true;
        Do("tap tch_startgame", "wait 1.5");
        Shows("[debug_text] GPGS auth cancelled");
        Assert.False(interface_controller.Instance.gpgsOn);

        // Find cannot return an inactive object, so hiding debug_text makes the direct auth call
        // hit a null reference; its message is shown with a GPGS prefix and gpgsOn stays false.
        GameObject.Find("debug_text").SetActive(false);
        social.Instance.auth();
        Shows("GPGS: Object reference not set to an instance of an object.");
        Assert.False(interface_controller.Instance.gpgsOn);
    }

    /// <summary>
    /// Port 0 lets the system choose a free loopback port. With listen false the listener is
    /// stopped at once, so the request meets a closed port.
    /// </summary>
    static string Probe(string status, string body, bool listen = true)
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        if (!listen) listener.Stop();
        Task server = !listen ? Task.CompletedTask : Task.Run(() =>
        {
            using (TcpClient client = listener.AcceptTcpClient())
            using (NetworkStream stream = client.GetStream())
            {
                // Only the request line is read before replying; Content-Length equals the body's
                // ASCII byte count and Connection: close ends the exchange.
                new StreamReader(stream).ReadLine();
                byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n" + body);
                stream.Write(reply, 0, reply.Length);
            }
            listener.Stop();
        });
        string html = new GameObject("probe").AddComponent<social>().GetHtmlFromUri("http://127.0.0.1:" + port + "/");
        // Wait rethrows any exception from the server task, so a server failure fails the test.
        server.Wait();
        return html;
    }

    [Fact]
    public void TheInternetProbeReadsTheFirst80Characters()
    {
        // The page is 97 characters long; the first 80 are the 70 x's plus "schema.org".
        string page = new string('x', 70) + "schema.org/WebPage and more";
        Assert.Equal(page.Substring(0, 80), Probe("200 OK", page));
        // A 299 status still counts as success and returns the whole short body, while a 404 or a
        // refused connection yields an empty string.
        Assert.Equal("short page", Probe("299 Fine", "short page"));
        Assert.Equal("", Probe("404 Not Found", "missing"));
        Assert.Equal("", Probe("", "", false));
    }
}
