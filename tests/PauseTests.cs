/*
 * Checks pausing, resuming and exiting a round. Also checks that a tap on the pause button is not
 * read as a swipe when an enemy lies under it.
 */
using UnityEngine;
using Xunit;

public class PauseTests : Play
{
    [Fact]
    public void PauseResumeAndExit()
    {
        LaunchWith(d => d.lives = new[] { 0, -1, 3, 0 });
        StartRound(2);
        Do("tap pause_button");
        // Pause sets timeScale to 0, so neither the swipe nor a second of waiting moves the tank
        // or the tiles.
        Assert.Equal(0, Time.timeScale);
        Assert.True(Active("pause_dark"));
        Shows("[txt_pause] PAUSE");
        Vector3 p = tank.Instance.transform.position;
        float y = All<terrainMovement>()[0].transform.position.y;
        Do("swipe right", "wait 1");
        Assert.Equal(p, tank.Instance.transform.position);
        Assert.Equal(y, All<terrainMovement>()[0].transform.position.y);
        Do("tap tch_resumeGame");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Active("pause_dark"));
        Assert.Equal(0.25f, interface_controller.Instance.musicIngame.volume);
        Assert.Equal(0, interface_controller.Instance.musicBoss.volume);
        // Exiting from pause sets timeScale back to 1 and costs vehicle 2 a life, 3 to 2.
        Do("tap pause_button", "tap tch_exitGame", "wait 2");
        Assert.Equal(1, Time.timeScale);
        Assert.False(game_init.gameIsStarted);
        Assert.Equal(2, interface_controller.Instance.lives[2]);
        Assert.Equal("mission_stats", interface_controller.Instance.currentInterf);
        NoErrors();
    }

    [Fact]
    public void APressOnAButtonWithAnEnemyBehindItIsNoSwipe()
    {
        LaunchWith(d => { });
        StartRound();
        Do("swipe left", "wait 2");
        Vector3 button = GameObject.Find("pause_button").transform.position;
        Spawn(PrefabManager.Instance.soldier, button.x, button.y);
        Do("tap pause_button", "tap tch_resumeGame", "wait 2");
        // The tank is still at x -160 after the tap, so the press on the button over the soldier
        // moved it to no other lane.
        Assert.Equal(-160, tank.Instance.transform.position.x, 1);
    }
}
