/*
 * Drives the rifle through whole shots in a live scene. Each test starts a player with a loadout
 * string such as "SVD;x7;ZeroMeteo" and gets cartridges in one of two ways: from a level settings
 * component given one frame to start, or straight from LevelSettingsBase.DistributeCartridgies. It
 * then presses fire through FireInit, or sends the arms' animation events by name. The checks read
 * WeaponState, the static Level counters and the objects the shot leaves in the scene. Soldier and
 * WoodTarget place their targets on the main camera's forward line, so a shot straight down the
 * sight reaches them at a known range.
 */
using System.Linq;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;
using static Scenes;

/// <summary>Firing: the level's cartridges, the shot to the hit, reload and out of ammo, automatic fire,
/// the rangefinder, the bullet camera, the muzzle flash and the cartridge case.</summary>
public class FiringTests : SceneTest, System.IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this runs before every test. Each test starts
    /// offline, with the bullet camera off and an empty saved stock, and a level's start adds only
    /// what the test puts in.
    /// </summary>
    public FiringTests()
    {
        Offline();
        // Off here; the slow-motion test switches it on itself.
        GameSettings.IsShowFlyBullet = false;
        // No cartridges in stock.
        new PlayerPrefsAmmo().Save("СartridgeAmmo", new CartridgeAmmo());
    }

    /// <summary>
    /// Declared new, with IDisposable listed again on the class, so xUnit's IDisposable call lands
    /// here. It clears the bullet camera setting, then chains to the base teardown, so a test that
    /// turned the setting on leaves nothing behind.
    /// </summary>
    public new void Dispose()
    {
        GameSettings.IsShowFlyBullet = false;
        base.Dispose();
    }

    /// <summary>A level's settings object (the rock level's), which hands out its cartridges when it starts.</summary>
    static LevelSettingsBase StartLevel(int cartridges)
    {
        // The single EngineHost.Frame below lets the component start. That start is the moment the
        // cartridges reach the magazines, as the first test reads them right after.
        var level = new GameObject("LevelSettings").AddComponent<LevelRockSettings>();
        level.CartridgeOnLevel = cartridges;
        level.LevelExpiredTime = 10;
        EngineHost.Frame();
        return level;
    }

    /// <summary>A soldier as a level holds him, straight ahead of the player: the root (on layer 31, the
    /// slow-motion mark) with its enemy script, and a ragdoll bone with its collider and hit handler.</summary>
    static GameObject Soldier(float range)
    {
        var root = new GameObject("Soldier") { tag = "EnemySoldier", layer = 31 };
        // On the camera's forward line at the given range, e.g. 50 m straight ahead, so an unaimed
        // shot down the sight meets the bone's collider.
        root.transform.position = Camera.main.transform.position + Camera.main.transform.forward * range;
        root.AddComponent<PlayerControlScript>();
        // The Rigidbody read here already exists once PlayerControlScript is added. Making it
        // kinematic keeps the root from falling or drifting before the shot.
        root.GetComponent<Rigidbody>().isKinematic = true;
        // The bullet hits this child, not the root: its collider and its Ragdoll-type
        // CollisionDetectorScript take the hit.
        var bone = new GameObject("Spine") { layer = 25 };
        // worldPositionStays false puts the bone at the root's own origin, right on the aiming
        // line.
        bone.transform.SetParent(root.transform, false);
        bone.AddComponent<BoxCollider>();
        bone.AddComponent<Rigidbody>().isKinematic = true;
        bone.AddComponent<CollisionDetectorScript>().CollisionType = CollisionObjectType.Ragdoll;
        return root;
    }

    /// <summary>The fire button pressed and held for that many frames of 10 ms, the rifle's shot clip played at each shot.</summary>
    static void Hold(FirstPersonSniper fps, int frames)
    {
        // Pressed once and never released here, so the caller calls ClickUp or relies on the rifle
        // stopping by itself. For example, 60 frames of 0.01 s hold the button for 0.6 s.
        fps.FireInit.ClickDown();
        for (int i = 0; i < frames; i++)
        {
            ShotClip();
            EngineHost.Frame(0.01f);
        }
    }

    /// <summary>
    /// Round counts per magazine, in the dictionary's value order. For example, 28 cartridges read
    /// {10, 10, 8}.
    /// </summary>
    static int[] Magazines() { return WeaponState.Ammunition.Ammo.Values.Select(m => m.Count).ToArray(); }

    [Fact]
    public void The_level_loads_the_rifle_with_its_cartridges_and_the_owned_stock_in_magazines()
    {
        StartPlayer("SVD;x7;ZeroMeteo", 2);
        // 23 rounds of 7.62 in stock plus the level's 5 make 28, filled into magazines of 10 as
        // {10, 10, 8}. The 100 of each other caliber play no part in the SVD's magazines, which
        // hold only keys 1 to 3.
        new PlayerPrefsAmmo().Save("СartridgeAmmo", new CartridgeAmmo { Ammo762 = 23, Ammo9 = 100, Ammo762_308 = 100 });
        StartLevel(5);

        Assert.Equal(new[] { 1, 2, 3 }, WeaponState.Ammunition.Ammo.Keys.ToArray());
        Assert.Equal(new[] { 10, 10, 8 }, Magazines());
        Assert.All(WeaponState.Ammunition.Ammo.Values.SelectMany(m => m), b => Assert.IsType<b7n1Bullet>(b));
        Assert.Equal(5, Level.CartridgeOnLevel);
    }

    [Fact]
    public void The_fire_button_sends_the_bullet_along_the_rifles_path_into_the_soldier_who_goes_limp()
    {
        var fps = StartPlayer("SVD;x7;ZeroMeteo", 2);
        // Five rounds go straight into the magazines, with no level component, so after one shot
        // the first magazine reads 4.
        LevelSettingsBase.DistributeCartridgies(5);
        var soldier = Soldier(50);

        Fire(fps);
        Assert.Equal(1, Level.ShotCount);
        Assert.Equal(4, Magazines()[0]);
        Assert.True(soldier.GetComponent<PlayerControlScript>().StopAnimation);
        Assert.False(soldier.GetComponent<Animator>().enabled);
        Assert.NotNull(GameObject.Find("BloodSplat(Clone)"));
        // By the time Fire returns the whole flight has run: the blood splat is in the scene and
        // the bullet object is gone.
        Assert.Null(GameObject.Find("7.62Bullet(Clone)"));
        Assert.Equal(RifleState.Shot, WeaponState.RifleState);
    }

    [Fact]
    public void After_the_magazine_the_rifle_reloads_and_fires_on_and_with_no_rounds_left_the_level_ends()
    {
        var fps = StartPlayer("SVD;x7;ZeroMeteo", 2);
        // 11 cartridges: a full magazine of 10 and a second with one round.
        StartLevel(11);
        var sound = Arms().GetComponent<AudioSource>();
        // Ten shots empty the first magazine, and the rifle waits for the reload. The eleventh
        // Fire here is refused, so the count stays at 10.
        for (int i = 0; i < 10; i++) Fire(fps);
        Assert.Equal(RifleState.ForReload, WeaponState.RifleState);
        Assert.True(Arms().GetBool("IsReload"));
        Fire(fps);
        Assert.Equal(10, Level.ShotCount);

        // The reload runs only as its animation events arrive, sent here in order: Reload,
        // MagazineOut, MagazineIn, Zatvor, ReloadEnd. Each of the middle three plays its own clip
        // on the arms' AudioSource.
        Arms().SendMessage("Reload");
        Assert.Equal(RifleState.Reload, WeaponState.RifleState);
        Arms().SendMessage("MagazineOut");
        Assert.Equal("fly_dragunov_mag_out", sound.lastPlayed.name);
        Arms().SendMessage("MagazineIn");
        Assert.Equal("fly_dragunov_mag_in", sound.lastPlayed.name);
        Arms().SendMessage("Zatvor");
        Assert.Equal("fly_dragunov_pull", sound.lastPlayed.name);
        Arms().SendMessage("ReloadEnd");
        Assert.Equal(RifleState.Shot, WeaponState.RifleState);
        Assert.False(Arms().GetBool("IsReload"));

        // This is the second magazine's only round, so it is the last. The level then records the
        // failure reason and marks its time expired, and the frames that follow bring up the
        // result scene.
        Fire(fps);
        Assert.Equal(11, Level.ShotCount);
        Assert.Equal(RifleState.OutOfAmmo, WeaponState.RifleState);
        Assert.Equal("Run out of ammo", Level.AlternateFailedLevelResult);
        Assert.True(Level.IsLevelTimeExpired);
        EngineHost.Frames(250);
        Assert.Equal("BattleResult", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Holding_fire_with_the_auto_button_on_shoots_at_the_rifles_rate_until_released()
    {
        var fps = StartPlayer("VSS;x7;ZeroMeteo", 2);
        LevelSettingsBase.DistributeCartridgies(10);
        // The auto button is what lets holding the button keep firing; the VSS is the rifle for
        // which IsEnableAutoShooting turns on here.
        fps.ButtonAutolick();
        Assert.True(WeaponState.Rifle.IsEnableAutoShooting);

        Hold(fps, 60);
        fps.FireInit.ClickUp();
        // 75 ms a round: the first on the press, then one each 0.075 s of the 0.6 s held.
        Assert.InRange(Level.ShotCount, 8, 9);
        // Thirty frames after the release give the shot animation time to end, so IsShot reads
        // false again.
        EngineHost.Frames(30);
        Assert.False(Arms().GetBool("IsShot"));
    }

    [Fact]
    public void The_x8_binoculars_fire_button_shows_the_range_and_the_speed_of_the_target()
    {
        var fps = StartPlayer("SVD;x8_SpeedDetector;ZeroMeteo", 2);
        var soldier = Soldier(120);
        // The speed stored for this transform is what the speed text shows.
        Level.SetSpeed(soldier.transform, 3.5f);

        // With the binoculars down and the scope button clicked, the fire button serves the
        // rangefinder. A click fills the range and speed texts and fires nothing.
        fps.BinocleDown();
        fps.ButtonSkopeClick();
        Assert.True(fps.FireComponent.activeSelf);
        fps.FireInit.ClickDown();
        fps.FireInit.ClickUp();
        // The 120 m the soldier stands from the camera, written with one decimal.
        Assert.Equal("Range: 120.0 m", fps.RangeTextComponent.text);
        Assert.StartsWith("Speed: 3.5", fps.SpeedTextComponent.text);
        Assert.EndsWith(" km/h", fps.SpeedTextComponent.text);
        Assert.Equal(0, Level.ShotCount);
    }

    [Fact]
    public void A_shot_shows_the_muzzle_flash_for_its_time_and_the_bolt_ejects_a_case_from_the_pool()
    {
        var fps = StartPlayer("SVD;x7;ZeroMeteo", 2);
        LevelSettingsBase.DistributeCartridgies(5);
        // The muzzle flash is the ParticleSystem under the arms; it must be idle before the shot.
        var flash = Arms().GetComponentInChildren<ParticleSystem>();
        Assert.False(flash.isPlaying);

        // The click only starts the shot animation. The Shot event sent next is what starts the
        // flash.
        fps.FireInit.ClickDown();
        fps.FireInit.ClickUp();
        Arms().SendMessage("Shot");
        Assert.True(flash.isPlaying);
        // The flash lasts between 10 and 13 frames: still playing after 10, stopped after 13.
        EngineHost.Frames(10);
        Assert.True(flash.isPlaying);
        EngineHost.Frames(3);
        Assert.False(flash.isPlaying);

        // BulletEject puts a "Gilza" case at the object tagged Zatvor. A positive dot product with
        // the camera's right shows it is thrown to the right.
        Arms().SendMessage("BulletEject");
        var cartridge = GameObject.Find("Gilza(Clone)").GetComponent<Rigidbody>();
        Assert.Equal(GameObject.FindGameObjectWithTag("Zatvor").transform.position, cartridge.transform.position);
        Assert.True(Vector3.Dot(cartridge.velocity, Camera.main.transform.right) > 0);
        Assert.Equal(CollisionDetectionMode.Continuous, cartridge.collisionDetectionMode);
    }

    [Fact]
    public void A_shot_that_will_hit_is_followed_in_slow_motion_then_the_hit_lands_and_time_and_cameras_come_back()
    {
        GameSettings.IsShowFlyBullet = true;
        var fps = StartPlayer("SVD;x7;ZeroMeteo", 2);
        LevelSettingsBase.DistributeCartridgies(5);
        var mainCamera = Camera.main;
        var fireCanvas = fps.FireInit.transform.parent.GetComponent<Canvas>();
        var correctors = fps.LeftRamkaComponent.transform.parent.gameObject;
        // The bullet camera is built here as a child of the main camera, with SunShafts, the
        // BulletCamera follower and the two UI objects it hides during the flight. It is then
        // handed to FireInit, and the shot detaches it (its parent becomes null).
        var bulletCamera = Ui<Camera>("BulletCamera", mainCamera.transform).gameObject;
        bulletCamera.AddComponent<SunShafts>();
        var follow = bulletCamera.AddComponent<BulletCamera>();
        follow.ForDisabled.Add(fireCanvas.gameObject);
        follow.ForDisabled.Add(correctors);
        fps.FireInit.BulletCamera = bulletCamera;
        var soldier = Soldier(50);
        EngineHost.Frame();
        Assert.False(bulletCamera.activeSelf);

        Fire(fps, 5);
        Assert.True(bulletCamera.activeSelf);
        Assert.Null(bulletCamera.transform.parent);
        // 0.004 while the camera follows the bullet; the loop below waits for it to reach 0.001.
        Assert.Equal(0.004f, Time.timeScale);
        Assert.False(mainCamera.enabled);
        Assert.False(fireCanvas.enabled);
        Assert.False(correctors.activeSelf);
        var bullet = follow.TargetLookAt;
        Assert.Equal("7.62Bullet(Clone)", bullet.name);
        // The camera rides 5 to 50 cm from the bullet it follows.
        Assert.InRange((bulletCamera.transform.position - bullet.position).magnitude, 0.05f, 0.5f);

        int frames = 0;
        while (Time.timeScale > 0.001f && frames++ < 2000) EngineHost.Frame();
        Assert.Equal(0.001f, Time.timeScale);
        Assert.NotNull(GameObject.Find("BloodSplat(Clone)"));
        // The blood splat is already out, but the soldier has not gone limp: the hit on him waits,
        // as the next comment gives.
        Assert.False(soldier.GetComponent<PlayerControlScript>().StopAnimation);

        // The camera lets go after 3 s of real time, the hit lands after 3.4 s.
        EngineHost.Frames(210);
        Assert.True(soldier.GetComponent<PlayerControlScript>().StopAnimation);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(bulletCamera.activeSelf);
        Assert.False(bullet.gameObject.activeSelf);
        Assert.True(mainCamera.enabled);
        Assert.True(fireCanvas.enabled);
        Assert.True(correctors.activeSelf);
        // Exactly one splat, so the delayed hit does not spawn a second.
        Assert.Single(GameObject.FindObjectsOfType<Transform>(), t => t.name == "BloodSplat(Clone)");
    }

    [Fact]
    public void A_single_shot_rifle_fires_on_release_once_per_its_fire_rate_and_not_at_all_without_rounds()
    {
        var fps = StartPlayer("SVD;x7;ZeroMeteo", 2);
        LevelSettingsBase.DistributeCartridgies(3);

        fps.FireInit.ClickDown();
        Assert.False(Arms().GetBool("IsShot"));
        fps.FireInit.ClickUp();
        Assert.True(Arms().GetBool("IsShot"));
        // Shot and ShotEnd close the first shot's animation. Twenty frames later a click still
        // does not fire, because the fire-rate time is not over. Twenty more frames on, Fire goes
        // through, for 2 shots.
        Arms().SendMessage("Shot");
        Arms().SendMessage("ShotEnd");
        EngineHost.Frames(20);
        fps.FireInit.ClickDown();
        fps.FireInit.ClickUp();
        Assert.False(Arms().GetBool("IsShot"));
        EngineHost.Frames(20);
        Fire(fps);
        Assert.Equal(2, Level.ShotCount);

        // With the magazines cleared, Fire sets no shot, and a direct Rifle.Shot() returns
        // OutOfAmmo without counting one.
        WeaponState.Ammunition.Ammo.Clear();
        Fire(fps);
        Assert.False(Arms().GetBool("IsShot"));
        Assert.Equal(2, Level.ShotCount);
        Assert.Equal(RifleState.OutOfAmmo, WeaponState.Rifle.Shot());
        Assert.Equal(2, Level.ShotCount);
    }

    [Fact]
    public void Automatic_fire_stops_at_the_end_of_the_magazine_for_the_reload()
    {
        var fps = StartPlayer("VSS;x7;ZeroMeteo", 2);
        // 15 rounds: a full 10 and 5 in a second magazine. Held for 150 frames (1.5 s), auto fire
        // stops at the first magazine's end and asks for the reload, with BeginShoting false.
        LevelSettingsBase.DistributeCartridgies(15);
        fps.ButtonAutolick();

        Hold(fps, 150);
        Assert.Equal(10, Level.ShotCount);
        Assert.Equal(RifleState.ForReload, WeaponState.RifleState);
        Assert.True(Arms().GetBool("IsReload"));
        Assert.False(WeaponState.BeginShoting);
    }

    /// <summary>A wooden target as a shooting range holds it, standing still till it is hit.</summary>
    static Rigidbody WoodTarget(Vector3 at, Vector3 size)
    {
        // Kinematic until hit. The WoodTarget-type CollisionDetectorScript releases it on the hit,
        // which the tests read as isKinematic false and useGravity true.
        var target = new GameObject("WoodTarget") { layer = 24 };
        target.transform.position = at;
        target.AddComponent<BoxCollider>().size = size;
        target.AddComponent<Rigidbody>().isKinematic = true;
        target.AddComponent<CollisionDetectorScript>().CollisionType = CollisionObjectType.WoodTarget;
        return target.GetComponent<Rigidbody>();
    }

    /// <summary>Two wooden targets on the rifle's line, as a shooting range holds them.</summary>
    [Theory]
    [InlineData("SVD", false)]
    [InlineData("VSSK", true)]
    public void A_hit_wooden_target_falls_and_only_a_big_caliber_bullet_goes_on_to_the_next(string rifle, bool through)
    {
        var fps = StartPlayer(rifle + ";x7;ZeroMeteo", 2);
        LevelSettingsBase.DistributeCartridgies(5);
        // Two boards of 1 m by 1 m, 10 cm thick, on the camera line at 40 m and 45 m, so the
        // second sits behind the first.
        var targets = new[] { 40f, 45f }.Select(range => WoodTarget(Camera.main.transform.position + Camera.main.transform.forward * range, new Vector3(1, 1, 0.1f))).ToArray();

        Fire(fps);
        Assert.False(targets[0].isKinematic);
        Assert.True(targets[0].useGravity);
        Assert.NotNull(GameObject.Find("WoodShotEffect(Clone)"));
        // True only for the VSSK row: its bullet goes on through the first board and also releases
        // the second.
        Assert.Equal(through, !targets[1].isKinematic);
    }

    [Fact]
    public void Aimed_the_shot_flies_along_the_sight_zeroed_at_the_rifles_range_and_the_turret_clicks_lift_it()
    {
        var fps = StartPlayer("SV98;x7;ZeroMeteo", 2);
        LevelSettingsBase.DistributeCartridgies(5);
        var camera = Camera.main.transform;
        // Two 30 cm boards at 300 m, one on the line of sight and one 0.6 m above it.
        var targets = new[] { 0f, 0.6f }.Select(height => WoodTarget(camera.position + camera.forward * 300 + Vector3.up * height, new Vector3(0.3f, 0.3f, 0.1f))).ToArray();
        fps.ButtonSkopeClick();

        Fire(fps, 140);
        Assert.False(targets[0].isKinematic);
        // Zeroed at the rifle's range, the aimed shot hits the lower board and leaves the upper
        // one standing.
        Assert.True(targets[1].isKinematic);
        // 20 clicks of 0.1 mrad lift the point of impact 0.6 m at 300 m.
        WeaponState.Rifle.VerticalClick(20);
        Fire(fps);
        Assert.False(targets[1].isKinematic);
    }

    [Fact]
    public void A_shot_aimed_30_degrees_up_takes_30_degrees_as_the_targets_angle()
    {
        StartPlayer("SVD;x7;ZeroMeteo", 2);
        LevelSettingsBase.DistributeCartridgies(5);
        // A pitch of -30 in Unity's Euler angles tilts the camera upward. The shot stores the
        // angle as a positive 30, checked to two decimals.
        Camera.main.transform.rotation = Quaternion.Euler(-30f, 0f, 0f);

        WeaponState.Rifle.Shot();
        Assert.Equal(30.0, WeaponState.Environment.TargetAngle, 2);
    }
}
