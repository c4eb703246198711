/*
 * Plays each boss fight through Play's input helpers and checks where the game goes next.
 * MeetTheBoss saves a level with boss progress at 200 and infinite lives for vehicles 1 to 3, then
 * enters boss mode with one special point. The facts shoot hands and cannons with FireAt and wait
 * for the boss to compare equal to null. They then read the next level, the terrain prefab and the
 * save.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BossTests : Play
{
    static game_init Root => GameObject.Find("root").GetComponent<game_init>();

    /// <summary>A round on the level with its boss progress saved past the threshold, then one point more.</summary>
    boss MeetTheBoss(int level, int vehicle = 1)
    {
        LaunchWith(d => { d.currentLevel = level; d.boss_progress = 200; d.lives = new[] { 0, -1, -1, -1 }; });
        StartRound(vehicle);
        Assert.False(game_init.bossMode);
        tank.Instance.checkSpecial(1);
        Assert.True(game_init.bossMode);
        // Entering boss mode sets the progress bar to this level's maximum.
        Assert.Equal(Root.maxBossProgress[level], Root.currentBossProgress);
        boss b = One<boss>();
        Assert.Equal(level, b.bossType);
        RunUntil(() => b.transform.position.y > -470, 3);
        // 1000 hp keeps stray hits from ending the round during the fight.
        tank.Instance.hp = 1000;
        return b;
    }

    [Fact]
    public void TheMechFallsToHandsAndCannonAndOpensTheNextLevel()
    {
        boss b = MeetTheBoss(1);
        Do("wait 4");
        // UnityEngine.Object's == treats a destroyed mine as null, so this needs at least one mine
        // still alive.
        Assert.Contains(All<bossMine>(), m => m != null);
        FireAt(b.leftHand, () => !b.leftHandAlive, 10);
        FireAt(b.rightHand, () => !b.rightHandAlive, 10);
        Assert.True(b.GetComponent<main_parameters>().isCannonTarget);
        Tap(b.gameObject);
        RunUntil(() => b == null, 10);
        Assert.False(game_init.bossMode);
        Assert.Equal(2, game_init.currentLevel);
        Assert.Equal(0, Root.currentBossProgress);
        // Level 2 uses the snow tile prefab, as LaunchReadsTheSave also shows.
        Assert.Equal("prf_ground_tile_snow", PrefabManager.Instance.TerrainPrefab.name);
        Shows("[txt_ms_mission_stats] MISSION COMPLETED");
        Assert.True(game_init.score_int >= 15000);
        Assert.Equal(2, saveLoad.Load().currentLevel);
        Do("wait 2", "tap ms_ok_button", "wait 1", "tap sv_play_button", "wait 1");
        Assert.Contains(All<terrainMovement>(), t => t.name == "prf_ground_tile_snow(Clone)");
        NoErrors();
    }

    [Fact]
    public void TheCopterAttacksByItsAnimationAndDiesWithItsFirstHand()
    {
        boss b = MeetTheBoss(2);
        enemyMachineGun gun = b.machineGun.GetComponent<enemyMachineGun>();
        RunUntil(() => All<bossMine>().Length == 2, 5);
        RunUntil(() => !gun.isEnabled, 2);
        RunUntil(() => gun.isEnabled, 2);
        FireAt(b.rightHand, () => !b.rightHandAlive, 10);
        // Killing only the right hand ends this boss while its left hand still lives.
        Assert.True(b.leftHandAlive);
        RunUntil(() => b == null, 9);
        Assert.Equal(3, game_init.currentLevel);
    }

    [Fact]
    public void TheTankBossOpensItsCannonWhenBothHandsFall()
    {
        boss b = MeetTheBoss(3);
        Collider turret = b.boss_cannon.collider;
        Assert.False(turret.enabled);
        FireAt(b.leftHand, () => !b.leftHandAlive, 10);
        Assert.False(turret.enabled);
        FireAt(b.rightHand, () => !b.rightHandAlive, 10);
        Assert.True(turret.enabled);
        FireAt(b.boss_cannon, () => b.boss_cannon == null, 20);
        RunUntil(() => b == null, 9);
        // Beating the level-3 boss takes the game back to level 1.
        Assert.Equal(1, game_init.currentLevel);
    }

    [Fact]
    public void LosingToTheBossCosts50Progress()
    {
        MeetTheBoss(1);
        Do("tap pause_button", "tap tch_exitGame", "wait 1");
        // Entering boss mode set progress to the level maximum, and the 50-point loss leaves 10,
        // so this level's maximum is 60.
        Assert.Equal(10, Root.currentBossProgress);
        Assert.Equal(10, saveLoad.Load().boss_progress);

        Root.currentBossProgress = 59;
        Do("wait 1", "tap ms_ok_button", "wait 1", "tap sv_play_button", "wait 3");
        // One point takes 59 to the 60 maximum; with progress then set to 20, the 50-point loss
        // stops at 0 instead of reaching -30.
        tank.Instance.checkSpecial(1);
        Root.currentBossProgress = 20;
        Do("tap pause_button", "tap tch_exitGame", "wait 1");
        Assert.Equal(0, Root.currentBossProgress);
    }
}
