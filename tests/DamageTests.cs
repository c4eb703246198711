/*
 * Checks how hits, invulnerability, leaving the road and deaths change hp, lives, the save and the
 * mission-stats screen. Each fact saves a start state with LaunchWith and begins a round. It then
 * spawns hazards near the tank and lets game time run with Do.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DamageTests : Play
{
    [Fact]
    public void HitsCostHpThenTheTankDiesAndShowsItsMission()
    {
        // Vehicle 2 starts with 2 lives; index 1 holds -1, the infinite-lives value.
        LaunchWith(d => d.lives = new[] { 0, -1, 2, 0 });
        StartRound(2);
        tank t = tank.Instance;
        Vector3 p = t.transform.position;
        Spawn(EnemyBullet, p.x, p.y - 60);
        Do("wait 0.3");
        // One bullet takes the tank from 3 hp to 2 and hides the third hp icon.
        Assert.Equal(2, t.hp);
        Assert.Equal(new[] { true, true, false }, t.hp_icon.Select(i => i.activeSelf));
        Spawn(EnemyBullet, p.x, p.y - 60);
        Do("wait 0.3");
        // A second hit during the invulnerability that follows the first costs nothing.
        Assert.Equal(2, t.hp);
        // Two seconds let the invulnerability run out before the mine.
        Do("wait 2");
        Spawn(PrefabManager.Instance.land_mine, p.x, p.y - 60);
        Do("wait 1");
        Assert.False(game_init.gameIsStarted);
        // Dying costs vehicle 2 one life, 2 to 1, both in memory and in the save.
        Assert.Equal(1, interface_controller.Instance.lives[2]);
        Assert.Equal(1, saveLoad.Load().lives[2]);
        Do("wait 2");
        Assert.Equal("mission_stats", interface_controller.Instance.currentInterf);
        Shows("[statistics_number_5] " + game_init.score_int);
        // The saved record is 0, so any score is a record and the mark is fully visible.
        Shows("[record_mark] alpha 1");
        Do("tap ms_ok_button", "wait 1");
        Assert.Equal("select_vehicle", interface_controller.Instance.currentInterf);
        Assert.NotSame(t, tank.Instance);
        // The next tank is a new object; tankType counts from 0, so vehicle 2 is type 1.
        Assert.Equal(1, tank.Instance.tankType);
        NoErrors();
    }

    [Fact]
    public void InfiniteLivesStayAndTheRecordMarkNeedsARecord()
    {
        LaunchWith(d => d.hi_score = 100000);
        StartRound();
        tank.Instance.objectExplosion();
        tank.Instance.objectExplosion();
        // Two deaths on vehicle 1 leave its -1 untouched, so infinite lives are not decremented.
        Assert.Equal(-1, interface_controller.Instance.lives[1]);
        Do("wait 2");
        // A record of 100000 is out of reach, so the record mark stays at alpha 0.
        Shows("[record_mark] alpha 0");
        Assert.DoesNotContain("[record_mark] alpha 1", Screen);
    }

    [Fact]
    public void RingsRocketsAndMinesHurtAsTheirKindSays()
    {
        LaunchWith(d => { });
        StartRound();
        Vector3 p = tank.Instance.transform.position;
        // The player's own explosion ring leaves hp at 3, while the boss mine's ring takes one
        // point and starts invulnerability.
        Spawn(PrefabManager.Instance.explosion_ring, p.x, p.y);
        Do("wait 0.1");
        Assert.Equal(3, tank.Instance.hp);
        GameObject enemyRing = PrefabManager.Instance.boss_01.GetComponent<boss>().boss_mine.GetComponent<bossMine>().explosion_ring_obj;
        Spawn(enemyRing, p.x, p.y);
        Do("wait 0.1");
        Assert.Equal(2, tank.Instance.hp);
        Assert.True(tank.Instance.invulnerable);
        Do("wait 2");
        Spawn(PrefabManager.Instance.bazooka.GetComponent<soldier_behavior>().weapon, p.x, p.y - 100);
        Do("wait 1");
        // From 2 hp the rocket leaves hp below 1, so it costs at least 2.
        Assert.True(tank.Instance.hp < 1);
        Assert.True(tank.isDeath);
    }

    [Fact]
    public void ASlowRocketHoldsTheLaneUntilATilePasses()
    {
        LaunchWith(d => { });
        StartRound();
        Vector3 p = tank.Instance.transform.position;
        Spawn(PrefabManager.Instance.slower, p.x, p.y - 100);
        RunUntil(() => tank.Instance.isSlowed, 1);
        Assert.True(tank.Instance.slowSign.activeSelf);
        Assert.Equal(3, tank.Instance.hp);
        Do("swipe right", "wait 1");
        // Precision 1 compares to one decimal place; while slowed, a swipe leaves the tank in its
        // lane.
        Assert.Equal(p.x, tank.Instance.transform.position.x, 1);
        int score = game_init.score_int;
        RunUntil(() => !tank.Instance.isSlowed, 2);
        Assert.False(tank.Instance.slowSign.activeSelf);
        Do("swipe right", "wait 2");
        // Once the slow ends, the same swipe moves the tank to the right lane at x 160.
        Assert.Equal(160, tank.Instance.transform.position.x, 1);
    }

    [Fact]
    public void LeavingTheRoadBlowsTheTankUp()
    {
        LaunchWith(d => { });
        StartRound();
        Do("wait 1");
        // x 380 lies outside the two lanes at -160 and 160.
        tank.Instance.transform.position = new Vector3(380, 448, -0.2f);
        RunUntil(() => tank.isDeath, 2);
        // The death stops the ground, so mainSpeed drops to 0.
        Assert.Equal(0, game_init.mainSpeed);
    }
}
