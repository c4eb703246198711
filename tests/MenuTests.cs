/*
 * Checks the menu screens after a launch: the defaults with no save, values read from a save,
 * vehicle selection, buttons guarded by screen and readiness, and the options screen. Shows
 * matches whole captured lines of the form "[object name] text", so each check names the object
 * and its exact text.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void FirstLaunchReachesTheMainMenuWithDefaults()
    {
        // The fresh folder has no save, so the game starts from its own defaults.
        Launch();
        Assert.Equal("main_menu", interface_controller.Instance.currentInterf);
        Assert.Equal(1, game_init.currentLevel);
        Assert.Equal(new[] { 0, -1, 0, 0 }, interface_controller.Instance.lives);
        Assert.Equal(0, tank.Instance.tankType);
        Assert.False(Active("txt_loading"));
        Shows("[txt_startgame] START GAME");
        terrainMovement tile = System.Array.Find(All<terrainMovement>(), t => t.enabled);
        float y = tile.transform.position.y;
        Do("wait 0.5");
        // A tile's y grows by mainSpeed per second of game time, so after 0.5 s it sits half of
        // mainSpeed further on, compared to one decimal.
        Assert.Equal(y + 0.5f * game_init.mainSpeed, tile.transform.position.y, 1);
        Assert.Equal("prf_ground_tile_grass(Clone)", tile.name);
        NoErrors();
    }

    [Fact]
    public void LaunchReadsTheSave()
    {
        LaunchWith(d => { d.currentLevel = 2; d.language = 1; d.hi_score = 1234; d.lives = new[] { 0, -1, 3, -1 }; });
        Assert.Equal(2, game_init.currentLevel);
        Assert.Equal(1234, game_init.hi_score_int);
        Assert.Equal(new[] { 0, -1, 3, -1 }, interface_controller.Instance.lives);
        Assert.Equal("prf_ground_tile_snow", PrefabManager.Instance.TerrainPrefab.name);
        // Language 1 is Russian.
        Shows("[txt_startgame] НАЧАТЬ ИГРУ");
        Shows("[hi_score] 1234");
    }

    [Fact]
    public void ASaveWithLevelZeroStartsAtLevelOne()
    {
        LaunchWith(d => d.currentLevel = 0);
        // A saved level of 0 is raised to 1 and loads the level-1 grass tiles.
        Assert.Equal(1, game_init.currentLevel);
        Assert.Equal("prf_ground_tile_grass", PrefabManager.Instance.TerrainPrefab.name);
    }

    [Fact]
    public void VehicleSelectionChoosesAndShowsLives()
    {
        LaunchWith(d => d.lives = new[] { 0, -1, 4, 0 });
        Do("tap tch_startgame", "wait 1");
        Assert.Equal("select_vehicle", interface_controller.Instance.currentInterf);
        // lives[1] = -1 shows the infinite-lives sign and hides the equals sign for vehicle 1.
        Assert.True(Active("infinite_lives_1"));
        Assert.False(Active("equals_1"));
        Shows("[txt_vehicle_live_number_2] 4");
        Do("tap sv_arrow_right", "wait 0.5");
        // tankType is the vehicle number minus one: vehicle 2 gives type 1, vehicle 3 type 2.
        Assert.Equal(1, tank.Instance.tankType);
        Do("tap sv_arrow_right", "tap sv_arrow_right", "wait 0.5");
        Assert.Equal(3, interface_controller.Instance.currentVehicle);
        Assert.Equal(2, tank.Instance.tankType);
        // Switching vehicles replaces the tank rather than adding one.
        Assert.Single(All<tank>());
        Do("tap sv_arrow_left", "tap sv_arrow_left", "tap sv_arrow_left", "wait 0.5");
        // Three left taps from vehicle 3 would reach 0, but selection stops at vehicle 1.
        Assert.Equal(1, interface_controller.Instance.currentVehicle);
        Assert.Equal(0, tank.Instance.tankType);
        Do("tap sv_close", "wait 1");
        Assert.Equal("main_menu", interface_controller.Instance.currentInterf);
        NoErrors();
    }

    [Fact]
    public void ButtonsOfOtherScreensDoNothing()
    {
        Launch();
        // Buttons of screens that are not shown change nothing; the menu and vehicle 1 stay.
        Do("tap sv_arrow_right", "tap options_close", "tap ms_ok_button", "wait 0.5");
        Assert.Equal("main_menu", interface_controller.Instance.currentInterf);
        Assert.Equal(1, interface_controller.Instance.currentVehicle);
    }

    [Fact]
    public void ButtonsWaitForTheScreenToBeReady()
    {
        Launch();
        // The options tap comes while the vehicle screen is opening and is ignored.
        Do("tap tch_startgame", "tap tch_options", "wait 1");
        Assert.Equal("select_vehicle", interface_controller.Instance.currentInterf);
    }

    [Fact]
    public void OptionsFlipAndSaveOnClose()
    {
        Launch();
        Do("tap tch_options", "wait 1");
        Assert.Equal("options", interface_controller.Instance.currentInterf);
        Do("tap tch_sound", "tap tch_music");
        Shows("[txt_soundon] SOUND: OFF");
        Shows("[txt_musicon] MUSIC: OFF");
        Do("tap tch_language");
        Shows("[txt_language] ЯЗЫК: РУССКИЙ");
        // Changes stay in memory until close, so no save file exists yet.
        Assert.False(File.Exists(Application.persistentDataPath + "/save.gd"));
        Do("tap options_close", "wait 1");
        Shows("[txt_startgame] НАЧАТЬ ИГРУ");
        Assert.Equal("main_menu", interface_controller.Instance.currentInterf);

        // A second launch in the same folder reads the save written on close.
        Launch();
        Assert.False(interface_controller.Instance.soundOn);
        Assert.False(interface_controller.Instance.musicOn);
        Assert.Equal(1, interface_controller.Instance.language);
        // The language tap switches back to English, and closing applies it to the main menu.
        Do("tap options_icon", "wait 1", "tap tch_language", "tap options_close", "wait 1");
        Shows("[txt_startgame] START GAME");
    }

    [Fact]
    public void FpsShowsInDebugText()
    {
        Launch();
        Do("wait 1");
        Shows("[debug_text] FPS: 49");
    }
}
