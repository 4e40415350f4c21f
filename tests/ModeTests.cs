using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Scenes;

/// <summary>The other modes: the arcade, the shooting range (Tir), the benchrest exercises and the training.</summary>
public class ModeTests : SceneTest, System.IDisposable
{
    public ModeTests()
    {
        UnityEngine.Random.InitState(7);
        Offline();
        GameSettings.IsShowFlyBullet = false;
        // No cartridges in stock.
        new PlayerPrefsAmmo().Save("СartridgeAmmo", new CartridgeAmmo());
    }

    public new void Dispose()
    {
        GameSettings.IsArcade = false;
        base.Dispose();
    }

    static Queue<GameObject> Pool(FirstPersonSniper fps)
    {
        return (Queue<GameObject>)typeof(ShotInit).GetField("_bullets", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fps.FireInit);
    }

    static int Cartridges() { return WeaponState.Ammunition.Ammo.Values.Sum(m => m.Count); }

    /// <summary>The range's settings object as its scene holds it, started, and the dialog it opens.</summary>
    static TirMessage Tir()
    {
        new GameObject("TirSettings").AddComponent<TirSettings>();
        EngineHost.Frame();
        return Object.FindObjectOfType<TirMessage>();
    }

    [Fact]
    public void Tir_gives_200_cartridges_and_its_dialog_turns_the_wind_off_and_puts_the_player_at_the_chosen_spawn()
    {
        SceneManager.LoadScene("Tir");
        var spawns = Enumerable.Range(0, 5).Select(i => new GameObject(i == 0 ? "PlayerSpawn" : "PlayerSpawn" + i)).ToArray();
        for (int i = 0; i < spawns.Length; i++)
            spawns[i].transform.position = new Vector3(0f, 0f, -50f * i);
        var fps = StartPlayer("SVD;x7;ZeroMeteo", 2);
        var zone = Wind().gameObject;
        var dialog = Tir();

        Assert.Equal(200, Cartridges());
        Assert.Equal(L.String6, dialog.Capiton.text);
        Assert.Equal(L.String19, dialog.Content1.text);
        Assert.Equal(L.String202, dialog.Content6.text);
        Assert.True(dialog.Toggle1.isOn && dialog.Toggle2.isOn);

        // The toggles call their handlers as the dialog's toggles do.
        dialog.Toggle1.isOn = false;
        dialog.Click1();
        dialog.Toggle2.isOn = false;
        dialog.Toggle5.isOn = true;
        dialog.Click5();
        Assert.NotEqual(Vector3.zero, WeaponState.Environment.SpeedWindVector);
        dialog.ClickOk();
        EngineHost.Frame();

        Assert.True(dialog == null);
        Assert.Equal(0.0, WeaponState.Environment.SpeedWind);
        Assert.Equal(Vector3.zero, WeaponState.Environment.SpeedWindVector);
        Assert.False(zone.activeSelf);
        Assert.Equal(spawns[3].transform.position, fps.transform.position);
    }

    [Fact]
    public void Tir_keeps_the_wind_when_asked_and_with_no_position_ticked_uses_the_fifth_spawn_and_finds_the_other_wind_zone_name()
    {
        SceneManager.LoadScene("Tir");
        new GameObject("PlayerSpawn").transform.position = new Vector3(0f, 0f, -10f);
        new GameObject("PlayerSpawn4").transform.position = new Vector3(0f, 0f, -300f);
        var fps = StartPlayer("SVD;x7;ZeroMeteo", 2);
        var zone = Wind("EGWindZone").gameObject;
        var dialog = Tir();
        var wind = WeaponState.Environment.SpeedWindVector;
        Assert.NotEqual(Vector3.zero, wind);

        dialog.Toggle2.isOn = false;
        dialog.Click2();
        dialog.ClickOk();
        Assert.Equal(new Vector3(0f, 0f, -300f), fps.transform.position);
        Assert.Equal(wind, WeaponState.Environment.SpeedWindVector);
        Assert.True(zone.activeSelf);

        // The wind turned off here finds the zone under its other name.
        SceneManager.LoadScene("Tir");
        StartPlayer("SVD;x7;ZeroMeteo", 2);
        zone = new GameObject("EGWindZone");
        dialog = Tir();
        dialog.Toggle1.isOn = false;
        dialog.Click1();
        dialog.ClickOk();
        Assert.False(zone.activeSelf);
    }

    [Fact]
    public void Training_uses_the_SVD_whatever_is_equipped_and_shows_its_instructions()
    {
        SceneManager.LoadScene("Training1");
        var fps = StartPlayer("VSK94;x7;ZeroMeteo", 2);
        new GameObject("Training").AddComponent<Training1>();
        EngineHost.Frame();

        Assert.IsType<SVDRifle>(WeaponState.Rifle);
        Assert.Equal("SVD", GameObject.FindGameObjectWithTag("Rifle").name);
        Assert.All(Pool(fps), b => Assert.Equal("7.62Bullet(Clone)", b.name));

        var message = Object.FindObjectOfType<TrainingMessage>();
        Assert.Equal(L.String184, message.Content.text);
        Assert.Equal(L.String18, message.OkButton.text);
        Assert.NotNull(message.Image1.sprite);
        Assert.NotNull(message.Image2.sprite);
        message.ClickOk();
        EngineHost.Frame();
        Assert.True(message == null);
    }

    /// <summary>The exercise as its scene holds it: the player at PlayerSpawn looking down the range (-X), the
    /// ring figure at eye level (the rings named by their score, the ten nearest the shooter, each a wooden
    /// surface that reports its hit; the figure keeps its own bullet holes), and the bench object
    /// "BenchrestTerrain" with Benchrest.</summary>
    static FirstPersonSniper StartBenchrest(string rifle, out Transform target)
    {
        SceneManager.LoadScene("Benchrest");
        new GameObject("PlayerSpawn");
        var fps = StartPlayer(rifle + ";x7;ZeroMeteo", 2);
        fps.transform.rotation = Quaternion.Euler(0f, -90f, 0f);
        target = new GameObject("Target").transform;
        target.position = new Vector3(-20f, Camera.main.transform.position.y, 0f);
        target.gameObject.AddComponent<DecalScript>().IsDynamicDecal = true;
        for (int score = 10; score >= 6; score--)
        {
            var ring = new GameObject(score.ToString()) { layer = 24 };
            ring.transform.SetParent(target, false);
            ring.transform.localPosition = new Vector3((score - 6) * 0.01f, 0f, 0f);
            ring.AddComponent<BoxCollider>().size = new Vector3(0.005f, 0.1f, 0.1f) * (11 - score);
            ring.AddComponent<CollisionDetectorScript>().CollisionType = CollisionObjectType.WoodWithMessage;
        }
        var bench = new GameObject("BenchrestTerrain") { layer = 29 };
        bench.transform.position = Vector3.down * 1.5f;
        bench.AddComponent<Terrain>();
        bench.AddComponent<BoxCollider>().size = new Vector3(5000f, 1f, 5000f);
        bench.AddComponent<CollisionDetectorScript>().CollisionType = CollisionObjectType.Terrain;
        bench.AddComponent<Benchrest>().Target = target;
        EngineHost.Frame();
        return fps;
    }

    /// <summary>A shot that lands on a ring, delivered as the shooter delivers it: the rifle counts the shot and
    /// the hit goes by "TargetDestroy" to the struck ring.</summary>
    static void Hit(Transform target, float offset = 0f)
    {
        Level.ShotCount++;
        var from = target.position + new Vector3(5f, offset, 0f);
        Assert.True(Physics.Raycast(from, Vector3.left, out RaycastHit hit));
        hit.collider.transform.SendMessage("TargetDestroy", new CollisionDetectorScript.HitInfo { RaycastHit = hit, Direction = Vector3.left, Eneregy = 3000f });
        EngineHost.Frame();
    }

    static string InfoText { get { return GameObject.Find("InfoText").GetComponentInChildren<Text>().text; } }

    /// <summary>3 s on the exercise says it is over with no bonus, 3 s later the maps are back.</summary>
    static void EndsWithoutBonus()
    {
        Seconds(3f);
        Assert.Equal(L.String212, InfoText);
        Seconds(3f);
        Assert.Equal("SelectBattle", ActiveScene);
    }

    [Fact]
    public void Benchrest_moves_the_figure_through_its_five_ranges_scores_the_ring_hits_and_pays_a_bonus_then_goes_back_to_the_maps()
    {
        var fps = StartBenchrest("SVD", out var target);
        Assert.Equal(15, Cartridges());
        Assert.Equal(-50f, target.position.x);
        Assert.False(fps.LeftTouchPad.gameObject.activeSelf);

        // The first group is fired through the rifle, the scope's drum set for 100 m: every bullet goes into the ten.
        fps.ButtonSkopeClick();
        WeaponState.Rifle.VerticalClick(2);
        for (int i = 0; i < 3; i++)
            Fire(fps);
        Assert.Equal(L.String210 + ": 30", InfoText);
        var benchrest = Object.FindObjectOfType<Benchrest>();
        foreach (var range in new[] { 100f, 300f, 700f, 1200f })
        {
            Assert.Equal(-range, target.position.x);
            Seconds(2f);
            Assert.Equal(L.String209 + ": " + range + L.String194, InfoText);
            for (int i = 0; i < 3; i++)
                Hit(target);
        }
        Assert.Equal(150, benchrest.GlobalPoints);

        Seconds(1.5f);
        Assert.Equal(L.String213 + "\n" + L.String101 + ": 100 " + L.String98, InfoText);
        Assert.Equal(100, new PlayerPrefsAmmo().Load("СartridgeAmmo").Ammo762);
        Seconds(3f);
        Assert.Equal("SelectBattle", ActiveScene);
    }

    [Fact]
    public void Benchrest_ends_without_a_bonus_on_a_shot_into_the_ground_or_a_group_under_25()
    {
        var fps = StartBenchrest("SVD", out var target);
        fps.ButtonSkopeClick();
        fps.transform.rotation = Quaternion.Euler(5f, -90f, 0f);
        Fire(fps);
        Assert.NotNull(GameObject.Find("SoftBodyShotEffect(Clone)"));
        Assert.Equal(0, Object.FindObjectOfType<Benchrest>().GlobalPoints);
        EndsWithoutBonus();
        Assert.Equal(0, new PlayerPrefsAmmo().Load("СartridgeAmmo").Ammo762);

        // 10 + 8 + 7 passes the first range; 9 + 8 + 7 doesn't pass the second.
        StartBenchrest("SVD", out target);
        foreach (var ring in new[] { 0f, 0.12f, 0.17f, 0.07f, 0.12f, 0.17f })
            Hit(target, ring);
        Assert.Equal(-100f, target.position.x);
        EndsWithoutBonus();
    }

    [Fact]
    public void Benchrest_a_big_caliber_bullet_that_goes_through_the_ring_and_on_is_no_miss()
    {
        var fps = StartBenchrest("VSSK", out var target);
        fps.ButtonSkopeClick();
        WeaponState.Rifle.VerticalClick(2);
        Fire(fps);
        Assert.True(Object.FindObjectOfType<Benchrest>().GlobalPoints > 0);
        Seconds(6f);
        Assert.Equal(L.String209 + ": 50" + L.String194, InfoText);
        Assert.Equal("Benchrest", ActiveScene);
    }

    static bool IsDead(GameObject enemy)
    {
        return Level.TargetsInfo.TryGetValue(enemy.transform.GetInstanceID(), out var info) && info.IsDead;
    }

    /// <summary>Where the soldiers stand: their heads at the player's eye level.</summary>
    static float Feet { get { return Camera.main.transform.position.y - 1.7f; } }

    /// <summary>The arcade level as its scene holds it, in arcade mode: the player, the crouching soldier, the
    /// first attacker (Scenes.Soldier) and the terrain, its ground at the soldiers' feet, with ArcadeScript.</summary>
    static ArcadeScript StartArcade(out FirstPersonSniper fps, out GameObject croach, out GameObject attack)
    {
        GameSettings.IsArcade = true;
        SceneManager.LoadScene("LevelArcada");
        fps = StartPlayer("SVD;x7;ZeroMeteo", 2);
        croach = Soldier<Soldier2AnimationScript>("SoldierCroach", Vector3.zero).gameObject;
        attack = Soldier<Soldier2AnimationScript>("AttackSoldier", Vector3.zero).gameObject;
        // Their heads on the ragdoll layer, where the player's bullets hit.
        croach.transform.Find("Head").gameObject.layer = attack.transform.Find("Head").gameObject.layer = 25;
        var arcade = Battle<ArcadeScript>();
        var ground = arcade.gameObject.AddComponent<BoxCollider>();
        ground.center = new Vector3(0f, Feet - 0.5f, 0f);
        ground.size = new Vector3(10000f, 1f, 10000f);
        return arcade;
    }

    [Fact]
    public void Arcade_flies_the_bullet_straight_sends_growing_waves_is_won_at_its_dead_count_and_its_result_goes_back_to_the_arcade_maps()
    {
        var arcade = StartArcade(out var fps, out var croach, out var attack);
        arcade.CartridgeOnLevel = 60;
        arcade.RandomCroachEnemyPositions = new List<Vector3> { new Vector3(-100f, Feet, 300f) };
        arcade.RandomSniperSoldierPositions = Enumerable.Range(0, 6).Select(i => new Vector3(i * 20f, Feet, 300f)).ToList();
        EngineHost.Frame();

        Assert.Equal(60, Cartridges());
        Assert.Equal(12, Pool(fps).Count);
        Assert.All(Pool(fps), b => Assert.Equal("ArcadeBullet(Clone)", b.name));
        Assert.False(fps.LeftRamkaComponent.activeSelf);
        Assert.True((new Vector3(-100f, Feet, 300f) - croach.transform.position).magnitude < 0.01f);

        // The bullet flies straight: it takes the head 300 m away at eye level, where a real one falls far below.
        var head = attack.transform.Find("Head").position - Camera.main.transform.position;
        fps.transform.rotation = Quaternion.LookRotation(new Vector3(head.x, 0f, head.z));
        fps.ButtonSkopeClick();
        Fire(fps);
        Assert.True(IsDead(attack));
        fps.ButtonSkopeClick();
        Shoot(croach);

        // Once a wave is dead the next comes, one soldier more; the check that counts 20 dead wins.
        int dead = 2;
        for (int wave = 2; wave <= 6; wave++)
        {
            Seconds(wave == 2 ? 5f : 6f);
            var alive = Alive();
            Assert.Equal(wave, alive.Length);
            foreach (var enemy in alive.Take(20 - dead))
            {
                Shoot(enemy);
                dead++;
            }
        }
        Assert.Equal("LevelArcada", ActiveScene);
        Seconds(6f);
        Assert.False(fps.GetComponent<CharacterController>().enabled);
        Seconds(2.5f);
        Assert.Equal("BattleResult", ActiveScene);

        // The arcade's result counts the kills and pays cartridges; it adds nothing to the realistic records.
        new GameObject("LevelResult").AddComponent<LevelResult>();
        EngineHost.Frame();
        var window = Object.FindObjectOfType<MessageWND>();
        Assert.Equal(L.String68, window.Capiton.text);
        Assert.Equal(L.String71 + ": 20\n\n" + L.String101 + ": 5 " + L.String98 + "\n", window.Content.text);
        Assert.Equal(5, new PlayerPrefsAmmo().Load("СartridgeAmmo").Ammo762);
        Assert.False(PlayerPrefs.HasKey("GlobalResult") || PlayerPrefs.HasKey("LevelsSettings"));
        window.ClickOk();
        EngineHost.Frames(3);
        Assert.Equal("SelectBattle", ActiveScene);
    }

    [Fact]
    public void Arcade_brings_the_crouching_soldier_back_after_his_death_as_many_times_as_the_level_allows()
    {
        var arcade = StartArcade(out _, out var croach, out _);
        arcade.ResurrectionCroachCount = 2;
        arcade.RandomCroachEnemyPositions = new List<Vector3> { new Vector3(-100f, Feet, 300f), new Vector3(100f, Feet, 300f) };
        EngineHost.Frame();

        // A check with him alive leaves him; the next after his death brings a copy to a crouching spot.
        Seconds(5.5f);
        Assert.Same(croach.transform, arcade._shotingCroach);
        Shoot(croach);
        Seconds(6f);
        var second = arcade._shotingCroach.gameObject;
        Assert.NotSame(croach, second);
        Assert.False(second.GetComponent<Soldier2AnimationScript>().StopAnimation);
        Assert.Equal(-croach.transform.position.x, second.transform.position.x);
        Assert.Equal(100f, Mathf.Abs(second.transform.position.x));

        Shoot(second);
        Seconds(6f);
        Assert.Same(second.transform, arcade._shotingCroach);
    }
}
