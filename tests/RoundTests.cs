/*
 * Drives whole rounds: ground speed and score over time, lane swipes, aimed fire and cannon
 * targets. It also covers the level-1 enemy table, scoring of kills and the record bonus, each
 * vehicle's special, and the cannon's handling of a destroyed target. Game time only moves through
 * Do, RunUntil, Tap and FireAt, so every check reads the state those frames left.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests : Play
{
    [Fact]
    public void ARoundDrivesScoresFiresAndSpawns()
    {
        LaunchWith(d => { });
        StartRound();
        Assert.True(game_init.gameIsStarted);
        // The round starts with the tank in the left lane at x -160.
        Assert.True(Vector3.Distance(new Vector3(-160, 448, -0.2f), tank.Instance.transform.position) < 0.01f);
        float speed = game_init.mainSpeed;
        int score = game_init.score_int;
        Do("wait 3");
        Assert.True(game_init.mainSpeed > speed);
        Assert.True(game_init.score_int >= score + 20);
        // Spawns include main_parameters of type below 1000 and of 1000 and up, and both kinds
        // appear within 3 s.
        Assert.Contains(All<main_parameters>(), m => m.type < 1000);
        Assert.Contains(All<main_parameters>(), m => m.type >= 1000);

        Do("swipe right", "wait 2");
        Assert.Equal(160, tank.Instance.transform.position.x, 1);

        // Holding on the debug text fires at its position.
        Do("hold debug_text 0.5");
        bullet shot = All<bullet>().First(b => !b.enemyBullet);
        Assert.Equal("JeepBullet(Clone)", shot.name);
        Vector3 aim = GameObject.Find("debug_text").transform.position - shot.transform.position;
        Vector3 flight = shot.rigidbody.velocity;
        // The bullet's velocity points at the held point: the two unit vectors differ by less than
        // 0.1.
        Assert.True(Vector3.Distance(aim / aim.magnitude, flight / flight.magnitude) < 0.1f);

        main_parameters target = null;
        // Waits up to 60 s for a live cannon target above y -600, storing it in target as the
        // condition runs.
        RunUntil(() => (target = All<main_parameters>().FirstOrDefault(m => m.isCannonTarget && !m.isDestroyed && m.transform.position.y > -600)) != null, 60);
        Tap(target.gameObject);
        RunUntil(() => target.isDestroyed, 5);
        // The destroyed target's object is gone within 2 more seconds.
        RunUntil(() => target == null, 2);
        NoErrors();
    }

    [Fact]
    public void EachTileSpeedsUpTheGroundUpToItsCapAndItsPointsReachTheRecord()
    {
        LaunchWith(d => { });
        StartRound();
        // 349.8 is just under the 350 cap, so the next tile's speed-up stops at 350 and the score
        // grows by that tile's 10 points alone.
        game_init.mainSpeed = 349.8f;
        int score = game_init.score_int;
        RunUntil(() => game_init.score_int > score, 3);
        Assert.Equal(350, game_init.mainSpeed);
        Assert.Equal(score + 10, game_init.score_int);
        Shows("[score] " + (score + 10));
        Do("tap pause_button", "tap tch_exitGame", "wait 2");
        // The round's score becomes the record on exit, and the next launch reads it back.
        Assert.Equal(score + 10, saveLoad.Load().hi_score);
        Launch();
        Assert.Equal(score + 10, game_init.hi_score_int);
    }

    [Fact]
    public void TheEnemyTableReachesItsFirstEntry()
    {
        Launch();
        // 3000 picks from the level-1 table must include its first entry, bomber_gunner, and
        // contain no null.
        GameObject[] picks = Enumerable.Range(0, 3000).Select(i => enemyCreation.Instance.selectEnemyType(1)).ToArray();
        Assert.Contains(PrefabManager.Instance.bomber_gunner, picks);
        Assert.DoesNotContain(null, picks);
    }

    [Fact]
    public void HitsAndKillsScoreAndTheRecordFollows()
    {
        LaunchWith(d => d.hi_score = 50);
        StartRound();
        // Resetting the score to 0 lets the kill's points be measured alone.
        game_init.score_int = 0;
        GameObject soldier = Spawn(PrefabManager.Instance.soldier, -160, 200);
        int kills = game_init.gameStatistics[1];
        FireAt(soldier, () => game_init.gameStatistics[1] > kills, 1);
        Assert.Equal(0, soldier.GetComponent<main_parameters>().hp);
        // The kill brings 20 to 30 points, still under the record of 50, so the record stays.
        Assert.InRange(game_init.score_int, 20, 30);
        Assert.Equal(50, game_init.hi_score_int);

        game_init.score_int = 10001;
        interface_controller.Instance.updateScore();
        // Reaching 10001 adds a 500 bonus once: score and record both become 10501, and the second
        // update adds nothing.
        Assert.Equal(10501, game_init.hi_score_int);
        Shows("[ingame_message_text] GOOD DRIVER +500");
        interface_controller.Instance.updateScore();
        Assert.Equal(10501, game_init.score_int);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    public void AFullSpecialBarFiresTheVehiclesSpecial(int vehicle)
    {
        LaunchWith(d => d.lives = new[] { 0, -1, -1, -1 });
        StartRound(vehicle);
        Tap(tank.Instance.gameObject);
        // A tap on the vehicle with an empty bar starts no special.
        Assert.False(tank.Instance.sonicGeneratorEnabled);
        tank.Instance.checkSpecial(30);
        Shows("[ingame_message_text] SPECIAL READY! TAP THE VEHICLE");
        Tap(tank.Instance.gameObject);
        // Using the special empties the bar.
        Assert.Equal(0, tank.special);
        if (vehicle == 1)
        {
            Assert.True(tank.Instance.sonicGeneratorEnabled);
            GameObject soldier = Spawn(PrefabManager.Instance.soldier, 100, 0);
            Do("wait 1");
            // Started at y 0, the soldier must end more than 60 short of mainSpeed after one
            // second of the generator.
            Assert.True(soldier.transform.position.y < game_init.mainSpeed - 60);
            Do("wait 6");
            Assert.False(tank.Instance.sonicGeneratorEnabled);
        }
        if (vehicle == 2)
        {
            Do("hold debug_text 0.5");
            // Type-4 bullets mark the Bradley special's shots.
            Assert.Contains(All<bullet>(), b => b.bulletType == 4);
            Do("wait 10");
            Assert.False(tank.Instance.bradleySpecialEnabled);
        }
        if (vehicle == 3)
        {
            Do("hold debug_text 0.1");
            Assert.Contains(All<bullet>(), b => b.fireBullet);
            Do("wait 2");
            Assert.NotEmpty(All<fire>());
            Vector3 flame = All<fire>().Last(f => f.transform.parent.name == "fire_mark(Clone)").transform.position;
            GameObject soldier = Spawn(PrefabManager.Instance.soldier, flame.x, flame.y);
            GameObject bush = Spawn(PrefabManager.Instance.bush, flame.x, flame.y);
            // Fire from the flame burns the bush away and sets exactly one fire on the soldier.
            RunUntil(() => bush == null && soldier.GetComponentsInChildren<fire>().Length == 1, 2);
            RunUntil(() => !tank.Instance.napalmEnabled, 8);
            Spawn(PrefabManager.Instance.bush, 0, 0);
            // Ten one-second holds near a bush must keep explosion rings at 30 or fewer, and the
            // round must still be running.
            for (int i = 0; i < 10; i++)
            {
                Do("hold debug_text 1");
                Assert.InRange(All<explosion_ring>().Length, 0, 30);
            }
            Assert.True(game_init.gameIsStarted);
        }
        NoErrors();
    }

    [Fact]
    public void TheCannonSkipsATargetThatIsAlreadyDestroyed()
    {
        LaunchWith(d => { });
        StartRound();
        Spawn(PrefabManager.Instance.wall, 0, 0);
        GameObject target = GameObject.Find("wall_target");
        Tap(target);
        RunUntil(() => target.GetComponent<main_parameters>().isDestroyed, 3);
        // Once the target is destroyed the cannon has no aim target, and a later tap on the
        // destroyed target leaves it so.
        Assert.Null(tank_cannon.aimTarget);
        Do("wait 0.5");
        Tap(target);
        Assert.Null(tank_cannon.aimTarget);
    }
}
