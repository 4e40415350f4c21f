/*
 * Plays whole battles in test scenes. Enemies of each kind are placed by the Soldier helpers, and
 * a level settings component is started through Battle. The scene then runs through Seconds or
 * EngineHost frames while the tests check the enemies' moves and fire, the static Level state
 * (targets, kills, failure reason, time expired) and the active scene. The constructor fixes the
 * random seed, the game settings and the player's SVD so every run repeats. Player builds the body
 * the enemies shoot at, and Scene loads a named scene on a reset engine with a cleared Level
 * before placing him. The Enemies table lists, for each level settings type, the enemies its scene
 * is given, for the test that wins every level. The last tests drive the battle result screen's
 * scoring and saves, and the scenery mesh combiner.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Scenes;

/// <summary>The enemies, the levels' rules and the battle result.</summary>
public class LevelTests : SceneTest
{
    public LevelTests()
    {
        // Seed 7 makes the random values drawn by the tests and the levels repeat from run to run.
        UnityEngine.Random.InitState(7);
        GameSettings.IsArcade = false;
        GameSettings.IsNetwork = false;
        WeaponState.WalkMode = SniperState.Walk;
        WeaponState.RifleState = RifleState.Ready;
        GameSettings.IsUseTargetDirectionsCompas = true;
        // The player's rifle, as the loadout and the player set it.
        WeaponState.CurrentRifleType = RiflesEnum.SVD;
        WeaponState.Rifle = new SVDRifle(true);
    }

    // The player as a level's scene holds him: the controller, whose collider takes the enemies'
    // fire, with PlayerDeathCollider, and the camera in FPSCommonComponents; the ground under all.
    static GameObject Player(Vector3 at)
    {
        // A 10 km square ground whose top face lies at y 0 (center -0.5, height 1), so the player
        // and soldiers stand at y 0.
        var ground = new GameObject("Ground").AddComponent<BoxCollider>();
        ground.center = new Vector3(0f, -0.5f, 0f);
        ground.size = new Vector3(10000f, 1f, 10000f);
        var player = new GameObject("Player") { tag = "Player", layer = LayerMask.NameToLayer("Player") };
        player.transform.position = at;
        player.AddComponent<AudioSource>();
        // The tests read this CharacterController being disabled as the player's death.
        player.AddComponent<CharacterController>().center = new Vector3(0f, 1f, 0f);
        // PlayerDeathCollider is given the hit clip loaded from Resources.
        player.AddComponent<PlayerDeathCollider>().HitShots = new[] { Resources.Load<AudioClip>("sounds/hit") };
        // The camera sits 1.6 m over the player's feet under FPSCommonComponents. Its MainCamera
        // tag makes it Camera.main, which the tests use for eye positions and ranges.
        var camera = Child(Child(player, "FPSCommonComponents", Vector3.zero), "Main Camera", new Vector3(0f, 1.6f, 0f));
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        return player;
    }

    // A fresh scene of that name with the player in it.
    static GameObject Scene(string name, Vector3 player)
    {
        // The reset and clear come before the load, so no object or static result from the last
        // scene reaches the new one. The player is then placed in the freshly loaded scene.
        EngineHost.Reset();
        Level.Clear();
        SceneManager.LoadScene(name);
        return Player(player);
    }

    [Fact]
    public void Enemies_run_their_routes_fire_at_their_point_turn_on_the_noticed_player_and_their_fire_kills_him()
    {
        var player = Player(Vector3.zero);
        // Crouching at first, so the sniper, whose crouch detection is set to 100 m, does not pick
        // up the player at 120 m.
        WeaponState.WalkMode = SniperState.Crouch;
        var runner = Soldier<RunAnimationScript>("RunSoldier1", new Vector3(50f, 0f, 50f));
        runner.meshMoveSpeed = 5f;
        var shooter = Soldier<ShotingStandingScript>("ShotingStandingSoldier", new Vector3(-50f, 0f, 50f));
        // The shot target is 100 m to the shooter's left, so he has to turn to face -x.
        shooter.CurrentShotTarget = new Vector3(-150f, 0f, 50f);
        var sniper = Soldier<SniperRandomPosition>("SniperSoldier", Vector3.zero);
        sniper.RandomEnemyPositions = new List<Vector3> { new Vector3(0f, 0f, 120f) };
        sniper.IsPlayerDetected = true;
        sniper.CroachDetectFire = 100f;

        Seconds(3f);
        // The runner heads along its route and reports his speed; the shooter fires at his point;
        // the sniper took his position and doesn't see the crouching player at 120 m.
        Assert.InRange(runner.transform.position.x, 60f, 66f);
        // The level keeps speed in km/h: the runner's 5 m/s times 3.6 is 18.
        Assert.Equal(18f, Level.TargetsOtherInfo[runner.transform.GetInstanceID()].Speed, 1);
        var trace = shooter.transform.Find("Gun/bullet_trace");
        Assert.True(Vector3.Dot(shooter.transform.forward, Vector3.left) > 0.99f);
        // The trace points at the shot target 0.3 m below it, within about 2.6 degrees (dot above
        // 0.999).
        Assert.True(Vector3.Dot(trace.forward, (shooter.CurrentShotTarget + Vector3.down * 0.3f - trace.position).normalized) > 0.999f);
        Assert.True((sniper.transform.position - new Vector3(0f, 0f, 120f)).magnitude < 0.01f);
        Assert.False(sniper.Fire);
        // At the end of his route the runner turns back.
        Seconds(5f);
        Assert.InRange(runner.transform.position.x, 60f, 75f);

        // Standing up, the player is in the sniper's range: his shot reaches the player's collider,
        // who dies; the battle stops and the enemies stop where they are.
        WeaponState.WalkMode = SniperState.Walk;
        Seconds(1f);
        Assert.True(sniper.Fire);
        Assert.True(Level.IsSniperKilled);
        Assert.False(player.GetComponent<CharacterController>().enabled);
        // The kill stops every enemy, and the level then empties TargetsInfo.
        Assert.True(runner.StopAnimation && shooter.StopAnimation && sniper.StopAnimation);
        var stopped = runner.transform.position;
        Seconds(1f);
        Assert.Equal(stopped, runner.transform.position);
        Assert.Empty(Level.TargetsInfo);
    }

    [Fact]
    public void A_runner_or_sniper_at_the_end_of_his_route_crouches_for_his_pause_then_runs_it_again()
    {
        Player(new Vector3(0f, 0f, -500f));
        var runner = Soldier<RunAnimationScript>("RunSoldier1", Vector3.zero);
        var sniper = Soldier<SniperRunScript>("SniperSoldier1", new Vector3(0f, 0f, 20f));
        var unpaused = Soldier<RunAnimationScript>("RunSoldier2", new Vector3(0f, 0f, 40f));
        // The route ends 30 m on. RunPause is set only for the runner and the sniper, so the third
        // has no pause to keep.
        runner.RunMode = unpaused.RunMode = RunAnimationScript.RunType.StopAndRerunAfterPause;
        sniper.RunMode = SniperRunScript.RunType.StopAndRerunAfterPause;
        runner.meshMoveSpeed = sniper.meshMoveSpeed = unpaused.meshMoveSpeed = 10f;
        runner.RunPause = sniper.RunPause = 2f;

        // At the end of the route, 30 m on, the two with a pause crouch there; the one without
        // starts again at once.
        Seconds(4f);
        Assert.Equal(30f, runner.transform.position.x, 1);
        Assert.Equal(30f, sniper.transform.position.x, 1);
        Assert.InRange(unpaused.transform.position.x, 0f, 5f);
        // Their 2 s pause over, they run the route again from its start.
        Seconds(3f);
        Assert.InRange(runner.transform.position.x, 0f, 10f);
        Assert.InRange(sniper.transform.position.x, 0f, 10f);
    }

    [Fact]
    public void A_hit_on_any_kind_of_enemy_makes_it_a_ragdoll_and_counts_it_dead_once_and_a_dead_sniper_is_the_enemy_sniper()
    {
        Player(new Vector3(0f, 0f, -100f));
        // One of each of the ten enemy kinds, 10 m apart on x. The first seven are soldiers and
        // the last three are snipers.
        var kinds = new[] { typeof(ShotingStandingScript), typeof(ShotingCroachSoldier), typeof(WaitingCroachSoldier),
            typeof(WalkSoldierAnimation), typeof(RunAnimationScript), typeof(Soldier2AnimationScript), typeof(PlayerControlScript),
            typeof(SniperAnimation), typeof(SniperRandomPosition), typeof(SniperRunScript) };
        var enemies = kinds.Select((kind, i) => Soldier(kind, "EnemySoldier" + i, new Vector3(i * 10f, 0f, 0f))).ToArray();
        ((SniperRandomPosition)enemies[8]).IsAutoDestroyAfterKill = true;
        EngineHost.Frame();
        // Ranges from the camera are taken before any shot, to compare with the range each kill
        // records.
        var ranges = enemies.Select(e => (e.transform.position - Camera.main.transform.position).magnitude).ToArray();

        // Shoot returns the hit it made. The first is kept so the same hit can be sent again at
        // the end.
        var first = Shoot(enemies[0].gameObject);
        // Killing the seven soldier kinds never sets IsEnemySniperKilled. Each of the three sniper
        // kinds sets it, checked one at a time with the flag cleared before each.
        foreach (var enemy in enemies.Skip(1).Take(6))
            Shoot(enemy.gameObject);
        Assert.False(Level.IsEnemySniperKilled);
        foreach (var enemy in enemies.Skip(7))
        {
            Level.IsEnemySniperKilled = false;
            Shoot(enemy.gameObject);
            Assert.True(Level.IsEnemySniperKilled);
        }
        for (int i = 0; i < enemies.Length; i++)
        {
            var info = Level.TargetsInfo[enemies[i].transform.GetInstanceID()];
            Assert.True(info.IsDead);
            Assert.Equal("Head", info.Name);
            // Every kill here is a head hit worth 40, recorded at the measured range to one
            // decimal.
            Assert.Equal(40, info.Points);
            Assert.Equal(ranges[i], info.Range, 1);
            Assert.False(enemies[i].transform.Find("Head").GetComponent<Rigidbody>().isKinematic);
        }
        // A second hit on a dead one counts nothing more.
        Level.IsOneSoldierIsDead = false;
        // The same hit sent again through TargetDestroy leaves IsOneSoldierIsDead false and adds
        // no entry, so there is still one per enemy.
        first.RaycastHit.transform.SendMessage("TargetDestroy", first);
        Assert.False(Level.IsOneSoldierIsDead);
        Assert.Equal(kinds.Length, Level.TargetsInfo.Count);
        // One set to go after his death is gone 10 s later.
        Seconds(10.5f);
        // Unity's overloaded == reports a destroyed object as null, so this checks that the object
        // was destroyed.
        Assert.True(enemies[8] == null);
    }

    [Fact]
    public void A_waiting_soldier_holds_fire_till_the_player_nears_a_watched_point_and_a_walker_walks_panics_or_runs_to_shoot()
    {
        // The player can't die here: the soldiers' own fire is what is looked at.
        var player = Player(new Vector3(0f, 0f, -100f));
        UnityEngine.Object.DestroyImmediate(player.GetComponent<PlayerDeathCollider>());
        var waiting = Soldier<WaitingCroachSoldier>("ShotingCroachSoldier", Vector3.zero);
        waiting.CurrentShotTarget = new Vector3(0f, 0f, 50f);
        // The watched point is 60 m behind the soldier. The player at -100 is 40 m from it, too
        // far to trigger fire.
        waiting.DetectPositions.Add(new Vector3(0f, 0f, -60f));
        var walker = Soldier<WalkSoldierAnimation>("WalkEnemySoldier1", new Vector3(50f, 0f, 0f));
        var panicking = Soldier<WalkSoldierAnimation>("WalkEnemySoldier2", new Vector3(50f, 0f, 30f));
        panicking.IsAllowPanic = true;
        var charging = Soldier<WalkSoldierAnimation>("WalkEnemySoldier3", new Vector3(50f, 0f, 60f));
        charging.IsRunToShot = true;
        // The private final run position is set 10 m short of the charging soldier's start (z 60
        // to 50).
        Serialized(charging, "_finalRunPosition", new Vector3(50f, 0f, 50f));

        Seconds(3f);
        Assert.False(waiting.Fire);
        // 3 m in 3 s is 1 m/s, kept as 3.6 km/h.
        Assert.Equal(53f, walker.transform.position.x, 1);
        Assert.Equal(3.6f, Level.TargetsOtherInfo[walker.transform.GetInstanceID()].Speed, 1);

        // Told to fire (as the levels do): one shoots at once, one runs off at double speed and
        // never shoots, one runs to his firing point first.
        foreach (var soldier in new[] { walker, panicking, charging })
            soldier.SendMessage("SendFire", true);
        Seconds(1f);
        Assert.True(walker.Fire);
        // The walker fires where he stands, still at x 53. The panicking one keeps going at twice
        // the pace, 2 m in this second: 53 + 2 = 55.
        Assert.Equal(53f, walker.transform.position.x, 1);
        Assert.False(panicking.Fire);
        Assert.Equal(55f, panicking.transform.position.x, 1);
        Assert.False(charging.Fire);
        Seconds(4f);
        Assert.True(charging.Fire);
        Assert.InRange(charging.transform.position.z, 50f, 53f);
        Assert.False(panicking.Fire);

        // The player comes near the watched point: the soldier turns his bursts on him.
        player.transform.position = new Vector3(0f, 0f, -58f);
        Seconds(0.5f);
        Assert.True(waiting.Fire);
        Assert.Equal(Camera.main.transform.position, waiting.CurrentShotTarget);
    }

    [Fact]
    public void A_level_sets_up_places_its_enemies_counts_the_kills_and_once_they_are_dead_stops_and_loads_the_battle_result()
    {
        // The player stands 2 km back, far from the sniper positions.
        var player = Scene("LevelRock", new Vector3(0f, 0f, -2000f));
        var first = Soldier<SniperAnimation>("SniperSoldier1", Vector3.zero);
        var second = Soldier<SniperAnimation>("SniperSoldier2", Vector3.zero);
        var level = Battle<LevelRockSettings>();
        level.CartridgeOnLevel = 12;
        level.Points = 90;
        // Two positions for two snipers, each taking one: their x values are 100 and -100 in
        // either order, so they sum to 0.
        level.RandomSniperSoldierPositions = new List<Vector3> { new Vector3(100f, 0f, 0f), new Vector3(-100f, 0f, 0f) };
        EngineHost.Frame();

        Assert.Equal(12, Level.CartridgeOnLevel);
        Assert.NotEmpty(WeaponState.Ammunition.Ammo);
        Assert.Equal(90, Level.Points);
        Assert.Equal("LevelRock", Level.LevelName);
        Assert.InRange(WeaponState.Environment.Alt, 700f, 730f);
        Assert.InRange(WeaponState.Environment.Temp, 14f, 19f);
        Assert.Equal(0f, first.transform.position.x + second.transform.position.x);
        Assert.Equal(100f, Mathf.Abs(first.transform.position.x));

        // A kill is announced with its points; with one sniper left the battle goes on.
        Shoot(first.gameObject);
        Seconds(1f);
        var range = Level.TargetsInfo[first.transform.GetInstanceID()].Range;
        // The announcement is "+", then 40 points times range / 100 truncated to an integer, then
        // L.String100. For example, a kill at 150 m gives 40 × 1.5 = +60.
        Assert.Equal("+" + (int)(40 * (range / 100)) + " " + L.String100, player.GetComponentInChildren<UnityEngine.UI.Text>().text);
        Seconds(6f);
        // Seven seconds after the first kill, with one sniper alive, the level is still running.
        Assert.Equal("LevelRock", ActiveScene);

        Shoot(second.gameObject);
        // The level waits after the last kill: the player is stopped, but the result scene is not
        // yet up at 4.5 s and is up by 7 s.
        Seconds(4.5f);
        Assert.False(player.GetComponent<CharacterController>().enabled);
        Assert.Equal("LevelRock", ActiveScene);
        Seconds(2.5f);
        Assert.Equal("BattleResult", ActiveScene);
        Assert.False(Level.IsSniperKilled || Level.IsLevelTimeExpired);
        Assert.True(Level.LevelTime > TimeSpan.Zero);
    }

    /// <summary>
    /// Each entry is placed as a GameObject of that name with that script before the level starts.
    /// For example, LevelSlavianskMobile gets seven SniperAnimation enemies named EnemySoldier,
    /// EnemySoldier1 … EnemySoldier6, plus WalkEnemySoldier1 and 2. LevelsSettings gets
    /// EnemySoldier … EnemySoldier3 and WalkEnemySoldier1 … 3.
    /// </summary>
    static readonly Dictionary<Type, (Type kind, string name)[]> Enemies = new Dictionary<Type, (Type, string)[]>
    {
        [typeof(LevelAttack)] = new[] { (typeof(RunAnimationScript), "RunSoldier1"), (typeof(SniperRunScript), "RunSniperSoldier"), (typeof(ShotingStandingScript), "EnemySoldier") },
        [typeof(LevelForest)] = new[] { (typeof(WaitingCroachSoldier), "ShotingCroachSoldier1"), (typeof(WaitingCroachSoldier), "ShotingCroachSoldier2"), (typeof(ShotingStandingScript), "EnemySoldier"), (typeof(ShotingStandingScript), "EnemySoldier 1") },
        [typeof(LevelHill)] = new[] { (typeof(RunAnimationScript), "RunSoldier1"), (typeof(SniperRunScript), "SniperSoldier1"), (typeof(ShotingCroachSoldier), "ShotingCroachSoldier") },
        [typeof(LevelKanion)] = new[] { (typeof(ShotingStandingScript), "EnemySoldier1"), (typeof(ShotingStandingScript), "EnemySoldier2"), (typeof(SniperAnimation), "SniperSoldier"), (typeof(WaitingCroachSoldier), "ShotingCroachSoldier") },
        [typeof(LevelLake)] = new[] { (typeof(Soldier2AnimationScript), "Soldier"), (typeof(Soldier2AnimationScript), "Soldier2"), (typeof(Soldier2AnimationScript), "Soldier3") },
        [typeof(LevelMonino)] = new[] { (typeof(SniperAnimation), "SniperSoldier1"), (typeof(SniperAnimation), "SniperSoldier2") },
        [typeof(LevelOkop1)] = new[] { (typeof(ShotingStandingScript), "EnemySoldier1"), (typeof(RunAnimationScript), "RunSoldier2"), (typeof(ShotingCroachSoldier), "EnemySoldier2"), (typeof(RunAnimationScript), "RunSoldier1") },
        [typeof(LevelOkop2)] = new[] { (typeof(RunAnimationScript), "RunSoldier1"), (typeof(RunAnimationScript), "RunSoldier2"), (typeof(RunAnimationScript), "RunSoldier3") },
        [typeof(LevelRiver)] = new[] { (typeof(ShotingStandingScript), "Soldier"), (typeof(ShotingStandingScript), "Soldier1"), (typeof(ShotingStandingScript), "Soldier2"), (typeof(ShotingStandingScript), "Soldier3"), (typeof(ShotingStandingScript), "Soldier4") },
        [typeof(LevelRockEasySettings)] = new[] { (typeof(SniperAnimation), "SniperSoldier1"), (typeof(ShotingCroachSoldier), "CroachSoldier1"), (typeof(ShotingCroachSoldier), "CroachSoldier2") },
        [typeof(LevelRockSettings)] = new[] { (typeof(SniperAnimation), "SniperSoldier1"), (typeof(SniperAnimation), "SniperSoldier2") },
        [typeof(LevelSlavianskMobile)] = Enumerable.Range(0, 7).Select(i => (typeof(SniperAnimation), "EnemySoldier" + (i == 0 ? "" : i.ToString())))
            .Concat(new[] { (typeof(WalkSoldierAnimation), "WalkEnemySoldier1"), (typeof(WalkSoldierAnimation), "WalkEnemySoldier2") }).ToArray(),
        [typeof(LevelsSettings)] = Enumerable.Range(0, 4).Select(i => (typeof(ShotingStandingScript), "EnemySoldier" + (i == 0 ? "" : i.ToString())))
            .Concat(Enumerable.Range(1, 3).Select(i => (typeof(WalkSoldierAnimation), "WalkEnemySoldier" + i))).ToArray(),
        [typeof(LevelTrenchWarfare)] = new[] { (typeof(SniperAnimation), "SniperSoldier") },
        [typeof(Ruin1LevelSettings)] = new[] { (typeof(ShotingStandingScript), "ShotingStandingSoldier"), (typeof(ShotingCroachSoldier), "ShotingCroachSoldier") },
        [typeof(Ruin2LevelSettings)] = new[] { (typeof(ShotingCroachSoldier), "ShotingCroachSoldier1"), (typeof(ShotingCroachSoldier), "ShotingCroachSoldier2"), (typeof(RunAnimationScript), "RunSoldier") },
        [typeof(Ruin3LevelScene)] = new[] { (typeof(SniperAnimation), "SniperSoldier1"), (typeof(SniperAnimation), "SniperSoldier2"), (typeof(ShotingCroachSoldier), "ShotingCroachSoldier") },
        [typeof(Ruin4LevelSetting)] = Enumerable.Range(1, 5).Select(i => (typeof(PlayerControlScript), "Enemy" + i)).ToArray(),
    };

    /// <summary>
    /// Four points 20 m apart along x at the given z: x 0, 20, 40 and 60.
    /// </summary>
    static List<Vector3> Spots(float z) { return Enumerable.Range(0, 4).Select(i => new Vector3(i * 20f, 0f, z)).ToList(); }

    [Fact]
    public void Each_level_is_won_only_when_its_own_enemies_are_dead_revived_ones_included()
    {
        foreach (var pair in Enemies)
        {
            Scene(pair.Key.Name, new Vector3(0f, 0f, -2000f));
            // The player crouches 2 km back, and a PlayerSpawn is placed at the same spot.
            WeaponState.WalkMode = SniperState.Crouch;
            new GameObject("PlayerSpawn").transform.position = new Vector3(0f, 0f, -2000f);
            for (int i = 0; i < pair.Value.Length; i++)
                Soldier(pair.Value[i].kind, pair.Value[i].name, new Vector3(i * 20f - 300f, 0f, 300f));
            var level = Battle(pair.Key);
            level.RandomStandingEnemyPositions = Spots(0f);
            level.RandomCroachEnemyPositions = Spots(40f);
            level.RandomSniperSoldierPositions = Spots(80f);
            level.DetectedSniperPositions = new List<Vector3> { new Vector3(0f, 0f, -2000f) };
            // The two Ruin levels that revive enemies get two revivals of each kind, which the
            // extra rounds below have to clear.
            if (level is Ruin1LevelSettings || level is Ruin3LevelScene)
                level.ResurrectionStandingCount = level.ResurrectionCroachCount = 2;
            if (level is Ruin2LevelSettings ruin2)
                ruin2.EnemyBuild = new GameObject("EnemyBuild").transform;
            EngineHost.Frame();

            // All alive enemies but one are shot, so 8 s later the level must still be its own
            // scene.
            foreach (var enemy in Alive().Skip(1))
                Shoot(enemy);
            Seconds(8f);
            Assert.True(pair.Key.Name == ActiveScene, pair.Key.Name + " was won with an enemy alive");
            // Up to three rounds shoot everyone alive, revived enemies included, with 8 s after
            // each for revivals and for the result to load. The loop stops as soon as BattleResult
            // is active.
            for (int round = 0; round < 3 && ActiveScene != "BattleResult"; round++)
            {
                foreach (var enemy in Alive())
                    Shoot(enemy);
                Seconds(8f);
            }
            Assert.True("BattleResult" == ActiveScene, pair.Key.Name + " was not won");
            Assert.False(Level.IsSniperKilled || Level.IsLevelTimeExpired, pair.Key.Name);
        }
    }

    [Fact]
    public void A_level_is_lost_on_time_out_of_ammo_a_spotted_runner_leaving_the_trench_or_a_strike_on_the_wandering_player()
    {
        // No time left at the first check.
        Scene("Ruin4", Vector3.zero);
        // With an expired time of 0, the first check (within 0.8 s) finds the time up, and a plain
        // time-out sets no reason text.
        Battle<Ruin4LevelSetting>().LevelExpiredTime = 0f;
        Seconds(0.8f);
        Assert.True(Level.IsLevelTimeExpired);
        Assert.Equal("", Level.AlternateFailedLevelResult);
        Seconds(2f);
        Assert.Equal("BattleResult", ActiveScene);

        // Out of ammo: the failure is told, and the result waits 4 s.
        Scene("Ruin4", Vector3.zero);
        Battle<Ruin4LevelSetting>();
        WeaponState.RifleState = RifleState.OutOfAmmo;
        Seconds(3.5f);
        // The state is put back after 3.5 s. The level has already recorded the failure, so its
        // reason and expired flag stand.
        WeaponState.RifleState = RifleState.Ready;
        Assert.Equal(L.String97, Level.AlternateFailedLevelResult);
        Assert.True(Level.IsLevelTimeExpired);
        Assert.Equal("Ruin4", ActiveScene);
        Seconds(1.5f);
        Assert.Equal("BattleResult", ActiveScene);

        // A runner who spots the player stops to fire: the mission is failed.
        Scene("LevelAttack", new Vector3(0f, 0f, -100f));
        var runner = Soldier<RunAnimationScript>("RunSoldier1", Vector3.zero);
        // The runner starts already knowing where the player is. Within 5.5 s he stops and fires,
        // and the level counts that as a loss by time with the player still alive.
        runner.IsPlayerDetected = true;
        runner.IsDirectionToFictionTarget = true;
        runner.ShotPoint = new Vector3(0f, 0f, 100f);
        Soldier<SniperRunScript>("RunSniperSoldier", new Vector3(50f, 0f, 0f));
        Battle<LevelAttack>();
        Seconds(5.5f);
        Assert.True(runner.StopRun && runner.Fire);
        Assert.Equal(L.String96, Level.AlternateFailedLevelResult);
        Assert.True(Level.IsLevelTimeExpired && !Level.IsSniperKilled);
        Seconds(2f);
        Assert.Equal("BattleResult", ActiveScene);

        // Leaving the trench brings a shell on the player; so does wandering off the hill.
        foreach (var wander in new Action[] {
            () => { new GameObject("PlayerSpawn"); Battle<LevelOkop1>(); },
            () => { Soldier<RunAnimationScript>("RunSoldier1", new Vector3(0f, 0f, 500f)); Soldier<SniperRunScript>("SniperSoldier1", new Vector3(50f, 0f, 500f)); Battle<LevelHill>(); } })
        {
            var player = Scene("Trench", Vector3.zero);
            wander();
            EngineHost.Frame();
            player.transform.position = new Vector3(-40f, 0f, 60f);
            Seconds(5.5f);
            Assert.True(Level.IsSniperKilled);
            Assert.NotNull(GameObject.Find("Eplosion(Clone)"));
            Seconds(2f);
            Assert.Equal("BattleResult", ActiveScene);
        }
    }

    [Fact]
    public void Levels_turn_their_enemies_on_the_player_after_shots_and_set_them_firing_when_he_comes_near()
    {
        // After a loud shot, the standing and crouching shooters fire at the player, who dies.
        Scene("Ruin1", new Vector3(0f, 0f, -60f));
        var standing = Soldier<ShotingStandingScript>("ShotingStandingSoldier", Vector3.zero);
        var croach = Soldier<ShotingCroachSoldier>("ShotingCroachSoldier", Vector3.zero);
        // Both first aim 100 m to the side. Their target becoming the camera's position shows they
        // have turned on the player.
        standing.CurrentShotTarget = croach.CurrentShotTarget = new Vector3(100f, 0f, 0f);
        var ruin = Battle<Ruin1LevelSettings>();
        ruin.RandomStandingEnemyPositions = new List<Vector3> { new Vector3(-10f, 0f, 0f) };
        ruin.RandomCroachEnemyPositions = new List<Vector3> { new Vector3(10f, 0f, 0f) };
        Seconds(4f);
        Assert.False(Level.IsSniperKilled);
        // Set by hand, as a loud shot would set it; within 1.5 s both aim at the camera.
        Level.IsBigShot = true;
        Seconds(1.5f);
        Assert.Equal(Camera.main.transform.position, standing.CurrentShotTarget);
        Assert.Equal(Camera.main.transform.position, croach.CurrentShotTarget);
        Seconds(5f);
        Assert.True(Level.IsSniperKilled);

        // Slaviansk: a shot heard far away makes the enemies aim at the crouching player, holding
        // fire; walking within their range, he draws their fire.
        Scene("LevelSlavianskMobile", new Vector3(0f, 0f, -700f));
        WeaponState.WalkMode = SniperState.Crouch;
        // The enemies stand at random x within ±50 on the line z 0, 700 m ahead of the player.
        foreach (var (kind, name) in Enemies[typeof(LevelSlavianskMobile)])
            Soldier(kind, name, new Vector3(UnityEngine.Random.Range(-50f, 50f), 0f, 0f));
        var slaviansk = Battle<LevelSlavianskMobile>();
        Seconds(4f);
        Level.IsBigShot = true;
        Seconds(2.5f);
        // Inactive snipers are left out of the check.
        var snipers = UnityEngine.Object.FindObjectsOfType<SniperAnimation>().Where(s => s.gameObject.activeInHierarchy).ToArray();
        Assert.NotEmpty(snipers);
        foreach (var sniper in snipers)
        {
            Assert.False(sniper.Fire);
            Assert.True(sniper.Aim);
            // Facing within about 8 degrees of the camera (dot above 0.99).
            Assert.True(Vector3.Dot(sniper.transform.forward, (Camera.main.transform.position - sniper.transform.position).normalized) > 0.99f);
        }
        WeaponState.WalkMode = SniperState.Walk;
        // Now 550 m from the enemies, 150 m nearer and walking, so in their range.
        GameObject.Find("Player").transform.position = new Vector3(0f, 0f, -550f);
        Seconds(5f);
        Assert.True(slaviansk.IsFire);
        Assert.All(snipers, sniper => Assert.True(sniper.Fire));
    }

    [Fact]
    public void Levels_make_their_soldiers_flee_after_a_kill_or_run_back_after_many_shots()
    {
        // Okop2: a kill makes the other runners run, two to three times faster.
        Scene("LevelOkop2", new Vector3(0f, 0f, -500f));
        var runners = Enumerable.Range(1, 3).Select(i => Soldier<RunAnimationScript>("RunSoldier" + i, new Vector3(i * 40f, 0f, 0f))).ToArray();
        foreach (var runner in runners)
            runner.IsWalkNoRun = true;
        Battle<LevelOkop2>();
        EngineHost.Frame();
        Shoot(runners[0].gameObject);
        Seconds(5.5f);
        foreach (var runner in runners.Skip(1))
        {
            Assert.False(runner.IsWalkNoRun);
            Assert.InRange(runner.meshMoveSpeed, 2f, 3f);
            Assert.True(runner.GetComponent<Animation>().IsPlaying("Run"));
        }

        // Lake: more than ten shots send the soldiers sprinting back to their point.
        Scene("LevelLake", new Vector3(0f, 0f, -500f));
        var soldiers = new[] { "Soldier", "Soldier2", "Soldier3" }.Select((name, i) => Soldier<Soldier2AnimationScript>(name, new Vector3(i * 40f + 40f, 0f, 0f))).ToArray();
        foreach (var soldier in soldiers)
        {
            soldier.RunMode = Soldier2AnimationScript.RunType.RunToVectorAlgoritm;
            soldier.IsRunToVector = true;
            soldier.RunToVector = soldier.transform.position + new Vector3(0f, 0f, 20f);
        }
        Battle<LevelLake>();
        EngineHost.Frame();
        // Eleven shots, one more than ten, set by hand as if fired.
        Level.ShotCount = 11;
        Seconds(5.5f);
        Assert.True(soldiers[0].GetComponent<Animator>().GetBool("IsSprint"));
        Seconds(10f);
        foreach (var soldier in soldiers)
        {
            // After 15.5 s all three stand within 1 m of their point and no longer move.
            Assert.True((soldier.transform.position - soldier.RunToVector).magnitude < 1f);
            Assert.False(soldier.IsMove);
        }
    }

    [Fact]
    public void The_battle_result_scores_the_battle_adds_experience_settles_cartridges_records_the_win_and_goes_back_to_the_maps()
    {
        // What the won battle left: two kills, one in the head, seven shots for the five
        // cartridges issued; three SVD cartridges in stock.
        Level.Points = 90;
        Level.LevelName = "LevelRock";
        Level.ShotCount = 7;
        Level.CartridgeOnLevel = 5;
        Level.LevelTime = TimeSpan.FromMinutes(2);
        Level.TargetsInfo.Add(1, new TargetInfo { IsDead = true, Range = 250f, Name = "Head", Points = 40 });
        Level.TargetsInfo.Add(2, new TargetInfo { IsDead = true, Range = 100f, Name = "Spine", Points = 40 });
        new PlayerPrefsAmmo().Save("СartridgeAmmo", new CartridgeAmmo { Ammo762 = 3 });
        SceneManager.LoadScene("BattleResult");
        var result = new GameObject("LevelResult").AddComponent<LevelResult>();
        EngineHost.Frame();

        // Kills 100 + 40, the head 50, speed 2 x 90 / 5, the level's 90: 316 (with tracers and the
        // compass, no extra).
        var window = UnityEngine.Object.FindObjectOfType<MessageWND>();
        Assert.Equal(L.String68, window.Capiton.text);
        Assert.Contains(L.String71 + ": 140 (2)", window.Content.text);
        Assert.Contains(L.String72 + ": 50 (1)", window.Content.text);
        Assert.Contains(L.String76 + ": 36", window.Content.text);
        Assert.Contains(L.String74 + ": 90", window.Content.text);
        Assert.Contains(L.String75 + ": 316", window.Content.text);
        // The line reports the 5 cartridges the win adds.
        Assert.Contains(L.String101 + ": 5 ", window.Content.text);
        Assert.Equal(316, result.GetClobalExperience());
        var total = new PlayerPrefsGlobalResult().Load();
        Assert.Equal((316, 1, 1, 2, 1, 7), (total.Experience, total.AllBattles, total.WonBattles, total.TargetsDestroed, total.HeadShots, total.AllShots));
        // Two shots beyond those issued are taken from the stock, the win adds five.
        Assert.Equal(3 - 2 + 5, new PlayerPrefsAmmo().Load("СartridgeAmmo").Ammo762);
        var levels = new LevelsPrefs();
        levels.Load();
        // The level is marked 1 for won and saved as the last one played.
        Assert.Equal(1, levels.Levels["LevelRock"]);
        Assert.Equal("LevelRock", levels.LoadLastHappend());

        // OK loads the Battle scene and clears the level name.
        window.ClickOk();
        EngineHost.Frame();
        Assert.Equal("Battle", ActiveScene);
        Assert.Equal("", Level.LevelName);
    }

    [Fact]
    public void A_lost_battle_tells_why_records_no_win_and_gives_no_cartridges()
    {
        Level.LevelName = "LevelRock";
        Level.ShotCount = 7;
        Level.CartridgeOnLevel = 5;
        Level.IsLevelTimeExpired = true;
        Level.AlternateFailedLevelResult = L.String96;
        Level.TargetsInfo.Add(1, new TargetInfo { IsDead = true, Range = 250f, Name = "Head", Points = 40 });
        // 7 shots against 5 issued: the 2 extra come out of the stock of 3, leaving 1, and a loss
        // adds none.
        new PlayerPrefsAmmo().Save("СartridgeAmmo", new CartridgeAmmo { Ammo762 = 3 });
        new GameObject("LevelResult").AddComponent<LevelResult>();
        EngineHost.Frame();

        var window = UnityEngine.Object.FindObjectOfType<MessageWND>();
        Assert.Equal(L.String67, window.Capiton.text);
        // The content opens with the failure reason followed by a newline.
        Assert.StartsWith(L.String96 + "\n", window.Content.text);
        Assert.DoesNotContain(L.String101, window.Content.text);
        Assert.Equal(1, new PlayerPrefsAmmo().Load("СartridgeAmmo").Ammo762);
        var levels = new LevelsPrefs();
        levels.Load();
        Assert.Equal(0, levels.Levels["LevelRock"]);
        Assert.Equal(0, new PlayerPrefsGlobalResult().Load().WonBattles);
    }

    [Fact]
    public void A_levels_combined_scenery_keeps_each_submesh_under_its_own_material()
    {
        // CombineScript on the parent merges the child meshes when the frame below runs.
        var scenery = new GameObject("Scenery").AddComponent<CombineScript>();
        var house = Child(scenery.gameObject, "House", typeof(MeshFilter), typeof(MeshRenderer));
        var mesh = house.GetComponent<MeshFilter>().mesh;
        mesh.vertices = new[] { Vector3.zero, Vector3.up, Vector3.one, Vector3.right };
        mesh.subMeshCount = 2;
        mesh.SetTriangles(new[] { 0, 1, 2 }, 0);
        mesh.SetTriangles(new[] { 0, 2, 3 }, 1);
        Material wall = new Material(), roof = new Material();
        var renderer = house.GetComponent<MeshRenderer>();
        renderer.sharedMaterial = wall;
        // Two materials, one for each submesh.
        renderer.sharedMaterials = new[] { wall, roof };
        EngineHost.Frame();

        Assert.False(renderer.enabled);
        // Every enabled renderer under the scenery maps its material to its triangles.
        // ToDictionary throws on a duplicate key, so two enabled renderers sharing a material
        // would fail here.
        var combined = scenery.GetComponentsInChildren<MeshRenderer>().Where(r => r.enabled).ToDictionary(r => r.sharedMaterial, r => r.GetComponent<MeshFilter>().sharedMesh.triangles);
        Assert.Equal(new[] { 0, 1, 2 }, combined[wall]);
        Assert.Equal(new[] { 0, 2, 3 }, combined[roof]);
    }
}
