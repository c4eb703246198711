/*
 * Checks that one session's score, boss progress, a used life, the music setting, the tutorial
 * flag and the level survive exiting through the pause menu and launching again.
 */
using UnityEngine;
using Xunit;

public class SaveTests : Play
{
    [Fact]
    public void ARelaunchKeepsWhatTheLastSessionSaved()
    {
        LaunchWith(d => { d.lives = new[] { 0, -1, 3, 0 }; d.musicOn = false; });
        StartRound(2);
        tank.Instance.checkSpecial(7);
        interface_controller.Instance.achievement("ach_smashed");
        int score = game_init.score_int;
        Do("tap pause_button", "tap tch_exitGame", "wait 2");

        Launch();
        Assert.Equal(score, game_init.hi_score_int);
        Shows("[hi_score] " + score);
        Assert.Equal(7, GameObject.Find("root").GetComponent<game_init>().currentBossProgress);
        // Slot 2 starts at 3 and the round started with StartRound(2) uses one, leaving 2; the 0
        // and -1 slots are expected unchanged.
        Assert.Equal(new[] { 0, -1, 2, 0 }, interface_controller.Instance.lives);
        Assert.False(interface_controller.Instance.musicOn);
        Assert.True(game_init.tutorialCompleted);
        Assert.Equal(1, game_init.currentLevel);
    }
}
