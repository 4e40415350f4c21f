/*
 * Drives the player in an offline level through its buttons, touch pads and animation messages,
 * then checks the rifle, cameras, HUD texts, animator flags, weather station and enemy arrows
 * those inputs set. Each test starts a player from a loadout string of rifle, binoculars and
 * weather station separated by semicolons. It advances the engine with EngineHost frames and reads
 * the static state that WeaponState and GameSettings share. Helpers build pointer events for
 * turret drags and pad presses, and find the turrets, rifle and scope camera by type or tag.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;
using static Scenes;

/// <summary>The player in a level: start, scope and zoom, turrets, stance and movement, weather, arrows.</summary>
public class PlayerTests : SceneTest
{
    public PlayerTests()
    {
        // xUnit builds a new instance for every test, so every test here starts from this offline
        // setup.
        Offline();
    }

    /// <summary>
    /// Press position defaults to the origin; Drag passes the drag's start point as the press
    /// position of every event, while Stick leaves it at the origin.
    /// </summary>
    static PointerEventData Pointer(float x, float y, float pressX = 0, float pressY = 0)
    {
        return new PointerEventData(null) { position = new Vector2(x, y), pressPosition = new Vector2(pressX, pressY) };
    }

    /// <summary>
    /// Looked up on every use rather than kept, so it always returns the turret of the player the
    /// current test started.
    /// </summary>
    static VarticalCorrect Vertical { get { return GameObject.FindObjectOfType<VarticalCorrect>(); } }

    static HorizontalCorrect Horizontal { get { return GameObject.FindObjectOfType<HorizontalCorrect>(); } }

    /// <summary>
    /// The rifle model is found by its tag and the scope camera by the "pCam" tag, the same tag the
    /// OnAim test gives its scope camera.
    /// </summary>
    static GameObject Rifle() { return GameObject.FindGameObjectWithTag("Rifle"); }

    static Camera ScopeCamera() { return GameObject.FindGameObjectWithTag("pCam").GetComponent<Camera>(); }

    [Fact]
    public void Player_start_builds_the_saved_rifle_binoculars_and_weather_station_and_sets_the_hud()
    {
        // The loadout reads as rifle, binoculars, then station; here the x8 range-detector
        // binoculars and the station with a ballistic calculator.
        var fps = StartPlayer("SV98;x8_RangeDetector;MeteoWithBallisticCalc");

        Assert.IsType<SV98Rifle>(WeaponState.Rifle);
        var rifle = Rifle();
        Assert.Equal("SV98", rifle.name);
        Assert.Same(Camera.main.transform, rifle.transform.parent);
        Assert.Same(fps.Aim, rifle.GetComponentInChildren<SV98AnimationScript>().Aim);
        Assert.Same(ScopeCamera(), fps.TargetDirection.RifleCamera);

        Assert.IsType<x8_Binoclularis>(WeaponState.Binocularis);
        var binocle = Camera.main.transform.Find("x8Binocularis");
        Assert.False(binocle.gameObject.activeSelf);
        Assert.Same(binocle.Find("BinocularisView/BinocleCamera").GetComponent<Camera>(), fps.TargetDirection.BinocleCamera);
        Assert.True(WeaponState.Meteostation.IsEnableBallisticCalculator);
        Assert.False(Camera.main.transform.Find("Meteostation").gameObject.activeSelf);

        Assert.True(fps.ZoomButtonComponent.activeSelf);
        // Invariant culture keeps a point as the decimal separator, matching the "3.5" the zoom
        // test expects.
        Assert.Equal(WeaponState.Rifle.CurrentIncreaseRate.ToString(CultureInfo.InvariantCulture), fps.ZoomTextComponent.text);
        Assert.Equal("0", fps.LeftRamkaTextComponent.text);
        Assert.Equal("0", fps.RigthRamkaTextComponent.text);
        Assert.Equal(WeaponState.Rifle.IsAllowAutoShooting, fps.AutoButtonComponent.activeSelf);
        Assert.True(fps.AutocorrectionButtonComponent.activeSelf);
        Assert.Equal("AutoCorrectDisable", fps.AutocorrectionImageComponent.sprite.name);
        // The autocorrection button starts in its disabled sprite; one press turns correction on
        // and swaps the sprite.
        fps.ButtonAutocorrect();
        Assert.True(WeaponState.Rifle.IsAutoCorrectionOn);
        Assert.Equal("AutoCorrectEnable", fps.AutocorrectionImageComponent.sprite.name);
    }

    [Fact]
    public void An_unset_loadout_starts_with_the_VSK94_the_x7_binoculars_and_the_plain_station()
    {
        // Every slot of the loadout is "None", so the assertions below show the defaults each slot
        // falls back to.
        StartPlayer("None;None;None");

        Assert.IsType<VSK94Rifle>(WeaponState.Rifle);
        Assert.Equal("VSK94", Rifle().name);
        Assert.IsType<x7_Binocularis>(WeaponState.Binocularis);
        Assert.False(WeaponState.Meteostation.IsEnableBallisticCalculator);
    }

    [Theory]
    [InlineData("SVD")] [InlineData("VSS")] [InlineData("VSK94")] [InlineData("VSSK")] [InlineData("SVU")] [InlineData("SV98")]
    [InlineData("M110SASS")] [InlineData("AWM")] [InlineData("M40A5")] [InlineData("ORSIS338")]
    public void Each_rifle_ejects_its_case_on_the_clip_event(string rifle)
    {
        StartPlayer(rifle + ";x7;ZeroMeteo");
        // One frame lets the player's start finish before checking that no case exists yet, so the
        // case found below can only come from the event.
        EngineHost.Frame();
        Assert.Null(GameObject.Find("Gilza(Clone)"));

        // The animation's clip event is stood in for by sending its message straight to the arms'
        // object.
        Arms().SendMessage("BulletEject");
        Assert.NotNull(GameObject.Find("Gilza(Clone)"));
    }

    [Fact]
    public void The_AWM_bolt_plays_its_clip()
    {
        StartPlayer("AWM;x7;ZeroMeteo");
        EngineHost.Frame();
        var arms = Arms();

        arms.SendMessage("Zatvor");
        Assert.Equal("Bolt Release", arms.GetComponent<AudioSource>().lastPlayed.name);
    }

    [Fact]
    public void Scope_button_switches_to_the_scope_camera_and_back_and_zoom_steps_the_magnification()
    {
        var fps = StartPlayer("SV98;x7;ZeroMeteo");
        var mainCamera = Camera.main;
        var scope = ScopeCamera();
        var arms = Arms();

        fps.ButtonSkopeClick();
        Assert.True(WeaponState.IsAiming);
        Assert.True(scope.enabled);
        Assert.False(mainCamera.enabled);
        Assert.True(arms.GetBool("IsAiming"));
        Assert.Equal(Color.yellow, fps.SkopeImageComponent.color);

        // m00 of a perspective projection grows as the field of view narrows; going from 3x to
        // 3.5x should scale it by 3.5/3, so a value of 6 becomes 7.
        float before = scope.projectionMatrix.m00;
        fps.ButtonZoomClick();
        Assert.Equal(3.5f, WeaponState.Rifle.CurrentIncreaseRate);
        Assert.Equal("3.5", fps.ZoomTextComponent.text);
        Assert.Equal(before * 3.5f / 3f, scope.projectionMatrix.m00, 3);

        fps.ButtonSkopeClick();
        Assert.False(WeaponState.IsAiming);
        Assert.False(scope.enabled);
        Assert.True(mainCamera.enabled);
        Assert.False(arms.GetBool("IsAiming"));
    }

    [Fact]
    public void The_scope_view_starting_before_the_player_sets_the_scope_and_main_cameras_up_for_the_world_camera()
    {
        // Both cameras exist before any player, so OnAim's first frame sets up these two and no
        // others.
        GameSettings.IsRealNature = false;
        var main = new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        var scope = new GameObject("AimCamera") { tag = "pCam" }.AddComponent<Camera>();
        main.gameObject.AddComponent<OnAim>();
        EngineHost.Frame();

        Assert.Equal((CameraClearFlags.Depth, RenderingPath.Forward, true), (scope.clearFlags, scope.renderingPath, scope.allowHDR));
        Assert.Equal((CameraClearFlags.Depth, RenderingPath.Forward), (main.clearFlags, main.renderingPath));
    }

    [Theory]
    [InlineData(800, 600)] [InlineData(2400, 1080)]
    public void The_corner_camera_shows_a_16_9_view_in_the_top_right_corner_a_little_over_a_third_of_the_screen(int width, int height)
    {
        // For 800x600 the 16:9 view needs width/height of 4/3 in viewport units, so width is 0.36
        // and height 0.27; for 2400x1080 the ratio is 0.8, so height is 0.36 and width 0.288.
        UnityEngine.Screen.SetResolution(width, height, true);
        var camera = new GameObject("CornerCamera").AddComponent<Camera>();
        camera.gameObject.AddComponent<AspectCameraScript>();
        EngineHost.Frame();

        var rect = camera.rect;
        // Right and top edges both sit at 1, pinning the view to the top right corner.
        Assert.Equal(1f, rect.x + rect.width, 3);
        Assert.Equal(1f, rect.y + rect.height, 3);
        Assert.Equal(16f / 9f, rect.width * width / (rect.height * height), 3);
        Assert.Equal(0.36f, Mathf.Max(rect.width, rect.height), 3);
    }

    [Fact]
    public void Zoom_buttons_wrap_at_the_ends_of_the_rifles_rates()
    {
        var fps = StartPlayer("SV98;x7;ZeroMeteo");
        var rates = WeaponState.Rifle.IncreaseRate;

        // The player starts on the first rate, so stepping back wraps to the last rate and
        // stepping forward from there wraps to the first.
        fps.ButtonZoomClickBack();
        Assert.Equal(rates.Last(), WeaponState.Rifle.CurrentIncreaseRate);
        fps.ButtonZoomClick();
        Assert.Equal(rates.First(), WeaponState.Rifle.CurrentIncreaseRate);
        fps.ButtonZoomMaxClick();
        Assert.Equal("10", fps.ZoomTextComponent.text);
        fps.ButtonZoomMinClick();
        Assert.Equal("3", fps.ZoomTextComponent.text);
    }

    /// <summary>
    /// Returns how much the counter changed over one drag: begin, a single move to the end point,
    /// then frames of 0.05 s for the given seconds, truncated to whole frames, before the drag
    /// ends.
    /// </summary>
    static int Drag(MonoBehaviour corrector, Vector2 from, Vector2 to, float seconds, Func<int> count)
    {
        int start = count();
        corrector.SendMessage("BeginDrag", Pointer(from.x, from.y, from.x, from.y));
        corrector.SendMessage("MoveDrag", Pointer(to.x, to.y, from.x, from.y));
        EngineHost.Frames((int)(seconds / 0.05f), 0.05f);
        corrector.SendMessage("EndDrag", Pointer(to.x, to.y, from.x, from.y));
        return count() - start;
    }

    [Fact]
    public void Dragging_a_turret_clicks_it_at_the_drags_speed_and_shows_the_count()
    {
        var fps = StartPlayer("SV98;x7;ZeroMeteo");
        Func<int> vertical = () => WeaponState.Rifle.VerticalClickCount;

        // Both drags last the same time but the fast one goes ten times as far (100 px against 10
        // px), so it should give roughly ten times the clicks, checked as 8 to 16 times.
        int slow = Drag(Vertical, new Vector2(300, 100), new Vector2(290, 100), 1.6f, vertical);
        int fast = Drag(Vertical, new Vector2(300, 100), new Vector2(200, 100), 1.6f, vertical);
        Assert.InRange(slow, 1, 2);
        Assert.InRange(fast, 8 * slow, 16 * slow);
        Assert.Equal(WeaponState.Rifle.VerticalClickCount.ToString(), fps.LeftRamkaTextComponent.text);
        // Dragging right on the vertical turret lowers the count, while leftward drags above
        // raised it.
        Assert.True(Drag(Vertical, new Vector2(300, 100), new Vector2(400, 100), 0.5f, vertical) < 0);

        // On the horizontal turret an upward drag raises its own count, shown on the right frame
        // text, and turns the wheel model.
        Assert.True(Drag(Horizontal, new Vector2(100, 300), new Vector2(100, 400), 0.5f, () => WeaponState.Rifle.HorizontalClickCount) > 0);
        Assert.Equal(WeaponState.Rifle.HorizontalClickCount.ToString(), fps.RigthRamkaTextComponent.text);
        Assert.NotEqual(Vector3.zero, GameObject.FindGameObjectWithTag("WheelHorizontal").transform.localEulerAngles);

        // About 1.25 s after the drag ends the arms leave their horizontal-correction pose.
        EngineHost.Frames(25, 0.05f);
        Assert.False(Arms().GetBool("IsHorizontalCorrect"));
    }

    [Fact]
    public void Drop_table_button_shows_the_rifles_table()
    {
        var fps = StartPlayer("SVD;x7;ZeroMeteo");

        fps.DropTableDown();
        var table = GameObject.FindObjectOfType<DropTableMessage>();
        Assert.True(table.gameObject.activeSelf);
        Assert.Contains(new b7n1Bullet().Name, table.Capiton.text);
        // Thirteen rows of distance are shown, starting at 100 and 200.
        Assert.Equal(13, table.Content1.text.Split('\n', StringSplitOptions.RemoveEmptyEntries).Length);
        Assert.StartsWith("100\n200\n", table.Content1.text);
        // The SVD's clicks are mapped: the drop column counts them 2, 4, ... 26.
        Assert.EndsWith(" (26)\n", table.Content2.text);
        Assert.True(GameSettings.IsShowDropDownTable);

        fps.DropTableUp();
        Assert.False(table.gameObject.activeSelf);
    }

    [Fact]
    public void Walk_mode_button_crouches_and_stands_the_player()
    {
        var fps = StartPlayer("SVD;x7;ZeroMeteo");
        var controller = fps.GetComponent<CharacterController>();
        // The eye height is read standing, before any stance change, so both stances can be
        // compared to it.
        var eye = Camera.main.transform.position.y;
        Assert.Equal(SniperState.Walk, WeaponState.WalkMode);

        fps.ButtonModeClick();
        Assert.Equal(SniperState.Crouch, WeaponState.WalkMode);
        Assert.False(fps.SniperCharacter.IsWalkingSniper);
        Assert.Equal("Sniper1", fps.ModeImageComponent.sprite.name);
        // Sixty frames give the capsule time to shrink to 0.8 from 1.8 and the body to settle.
        EngineHost.Frames(60);
        Assert.Equal(0.8f, controller.height);
        Assert.Equal(1f, fps.GetComponent<BoxCollider>().size.y);
        // The body has settled on the ground: the view is lower by the half height the capsule lost.
        Assert.Equal(eye - 0.5f, Camera.main.transform.position.y, 2);

        // Standing back up settles within fifteen frames to the full height and the original eye
        // level.
        fps.ButtonModeClick();
        EngineHost.Frames(15);
        Assert.Equal(SniperState.Walk, WeaponState.WalkMode);
        Assert.Equal(1.8f, controller.height);
        Assert.Equal(eye, Camera.main.transform.position.y, 2);
    }

    /// <summary>The pad pressed at one point and held dragged to another for a second, then let go.</summary>
    static void Stick(SniperTouchPad pad, float x, float y, float toX, float toY)
    {
        pad.OnPointerDown(Pointer(x, y));
        pad.OnDrag(Pointer(toX, toY));
        EngineHost.Frames(60);
        pad.OnPointerUp(Pointer(toX, toY));
    }

    [Fact]
    public void Left_pad_walks_the_player_along_the_view_and_right_pad_turns_the_view_within_its_range()
    {
        // The spawn point exists before the player starts, so the player is placed at (10, 0, 10).
        var spawn = new GameObject("PlayerSpawn");
        spawn.transform.position = new Vector3(10, 0, 10);
        var fps = StartPlayer("SVD;x7;ZeroMeteo");
        var view = fps.transform.GetChild(0);
        Assert.Equal(spawn.transform.position, fps.transform.position);

        // A full stick to the right turns the view a quarter turn in a second.
        Stick(fps.RightTouchPad, 600, 200, 700, 200);
        Assert.Equal(90f, view.localEulerAngles.y, 1);

        // After the quarter turn the view faces +x, so a forward stick for a second moves the
        // player from x 10 to 12 with z unchanged: 2 m along the view.
        Stick(fps.LeftTouchPad, 100, 100, 100, 200);
        EngineHost.Frame();
        Assert.Equal(12f, fps.transform.position.x, 3);
        Assert.Equal(10f, fps.transform.position.z, 3);

        // The view can't look up past half the vertical range, and levels out again once let go.
        fps.RightTouchPad.OnPointerDown(Pointer(600, 200));
        fps.RightTouchPad.OnDrag(Pointer(600, 500));
        EngineHost.Frames(60);
        // The pitch is read through DeltaAngle so that 315 degrees reads as -45, looking up.
        Assert.Equal(-45f, Mathf.DeltaAngle(0, view.localEulerAngles.x), 1);
        fps.RightTouchPad.OnPointerUp(Pointer(600, 500));
        EngineHost.Frames(60);
        Assert.Equal(0f, Mathf.DeltaAngle(0, view.localEulerAngles.x), 1);
    }

    [Fact]
    public void Crouched_the_player_walks_slower_and_the_relative_pad_is_a_stick_from_the_press_point()
    {
        // No spawn point here, so the player starts at the origin; the mode button crouches him
        // first.
        var fps = StartPlayer("SVD;x7;ZeroMeteo");
        fps.ButtonModeClick();

        // The pad is pressed at x 400 and dragged to 500: measured from that press point this is a
        // full stick right, moving the crouched player 0.7 m along x in the second.
        Stick(fps.LeftTouchPad, 400, 100, 500, 100);
        EngineHost.Frame();
        Assert.Equal(0.7f, fps.transform.position.x, 3);
        Assert.Equal(0f, fps.transform.position.z, 3);
    }

    [Fact]
    public void Weather_station_shows_the_levels_weather_and_the_wind_along_the_view()
    {
        var fps = StartPlayer("SVD;x7;MeteoWithBallisticCalc");
        WeaponState.Environment.Temp = 21.5f;
        WeaponState.Environment.Alt = 745f;
        WeaponState.Environment.Psi = 60f;
        // Seeding before Wind() makes the level's random wind the same on every run.
        UnityEngine.Random.InitState(3);
        var wind = Wind();

        fps.MeteoDown();
        Assert.Equal(HandMode.Meteo, GameSettings.HandMode);
        Assert.False(fps.FireComponent.activeSelf);
        var station = GameObject.Find("Meteostation").GetComponent<RotateFanScript>();
        EngineHost.Frame();

        Assert.True(wind.Wind > 0);
        Assert.Equal(wind.Wind, wind.WindVector.magnitude, 3);
        // A zero cross product with forward means the wind lies along the view's z axis.
        Assert.Equal(0f, Vector3.Cross(wind.WindVector, Vector3.forward).magnitude, 3);
        Assert.Equal(wind.WindVector, WeaponState.Environment.SpeedWindVector);
        Assert.Equal("21.5°C", station.TemretureTextMesh.text);
        Assert.Equal("745.0mm", station.AltTextMesh.text);
        Assert.Equal("60%", station.PsiTextMesh.text);
        Assert.True(station.MeteoGameObject.activeSelf);
        Assert.False(station.CalcGameObject.activeSelf);

        // After 130 frames the wind text shows the wind vector's z part with one decimal.
        EngineHost.Frames(130);
        Assert.Equal(wind.WindVector.z.ToString("0.0"), station.WindsTextMesh.text);

        fps.RifleDown();
        Assert.False(station.gameObject.activeSelf);
        Assert.True(fps.FireComponent.activeSelf);
    }

    [Fact]
    public void The_zero_station_keeps_its_own_weather_and_shows_a_gusty_wind()
    {
        var fps = StartPlayer("SVD;x7;ZeroMeteo");
        // The wind is set to 5 along z; the zero station shows no temperature and a gusty reading
        // between 3.6 and 6.2.
        WeaponState.Environment.SpeedWindVector = new Vector3(0, 0, 5);
        fps.MeteoDown();
        var station = GameObject.Find("Meteostation").GetComponent<RotateFanScript>();
        EngineHost.Frames(130);

        Assert.Equal("", station.TemretureTextMesh.text);
        Assert.InRange(float.Parse(station.WindsTextMesh.text, CultureInfo.InvariantCulture), 3.6f, 6.2f);
    }

    [Fact]
    public void Enemy_arrows_point_at_soldiers_off_screen_and_go_when_they_die()
    {
        // One soldier stands straight ahead and stays on screen, so his arrow is off; the other
        // stands to the right, off screen, so his arrow shows near the right edge.
        var ahead = new GameObject("Soldier1") { tag = "EnemySoldier" };
        ahead.transform.position = new Vector3(0, 0, 100);
        var right = new GameObject("Soldier2") { tag = "EnemySoldier" };
        right.transform.position = new Vector3(100, 0, 10);
        var fps = StartPlayer("SVD;x7;ZeroMeteo");
        var arrows = fps.TargetDirection;

        EngineHost.Frames(40);
        Assert.Equal(2, arrows._arrows.Count);
        Assert.False(arrows._arrows.Single(a => a.Object == ahead).Image.enabled);
        var arrow = arrows._arrows.Single(a => a.Object == right).Image;
        Assert.True(arrow.enabled);
        Assert.True(arrow.rectTransform.position.x > UnityEngine.Screen.width * 0.9f);

        // After a soldier dies his arrow goes within four frames and its Image object is
        // destroyed, which Unity's null comparison reports.
        Level.SetDead(right.transform, right.name, Vector3.zero);
        EngineHost.Frames(4);
        Assert.Equal(ahead, arrows._arrows.Single().Object);
        Assert.True(arrow == null);

        // A soldier's body removed rebuilds the arrows; the old arrows go, leaving only the template.
        GameObject.Destroy(ahead);
        EngineHost.Frames(10);
        Assert.Empty(arrows._arrows);
        // One child stays under the arrows' object after the rebuild: the template.
        Assert.Equal(1, arrows.transform.childCount);
    }
}
