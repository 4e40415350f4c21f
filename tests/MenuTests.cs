/*
 * Tests for the menus that build each screen as a small object tree, run engine frames and then
 * check texts, the active scene, saved PlayerPrefs and static game state. The state they change is
 * shared static state: GameSettings, WeaponState, the SelectMap statics, purchases and private
 * statics set through reflection. The constructor takes a snapshot of the settings and sets a
 * known loadout, and Dispose puts both back so the next test starts from the same place. The
 * static helpers build the cards, slots and buttons that the screens look for, and they simulate
 * drops.
 */
using System;
using System.Linq;
using System.Reflection;
using Billing;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scenes;

/// <summary>The menus: loadout, mode and map, settings, help pages, statistics and scene changes.</summary>
public class MenuTests : SceneTest, IDisposable
{
    /// <summary>
    /// Each public static writable GameSettings property, found once for the whole class; the
    /// constructor's snapshot and the restore in Dispose both walk this array in the same index
    /// order.
    /// </summary>
    static readonly PropertyInfo[] SettingProps = typeof(GameSettings).GetProperties(BindingFlags.Public | BindingFlags.Static).Where(p => p.CanWrite).ToArray();
    /// <summary>
    /// A field initializer, so it runs before the constructor body and captures the settings as the
    /// previous test left them.
    /// </summary>
    readonly object[] _settings = SettingProps.Select(p => p.GetValue(null)).ToArray();

    /// <summary>The statics a start of the program begins with: the memory read, the warning and the loadout not yet shown or read,
    /// nothing bought in the store.</summary>
    static void FreshStart()
    {
        BillingService.Owned.Clear();
        // The fields are private, so they are reached by name; if a field is renamed, GetField
        // returns null and SetValue throws NullReferenceException.
        typeof(MemoryHelper).GetField("RAMSize", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0f);
        typeof(CurrentRifle).GetField("_initLowMemoryMessage", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        typeof(AmmoPanel).GetField("_isInit", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
    }

    public MenuTests()
    {
        // Runs before the defaults are set, so every test starts with no purchases whatever the
        // last test bought.
        FreshStart();
        // The default loadout the tests depend on: VSK94 is left out of the rifle list until
        // another rifle replaces it, and x7 with ZeroMeteo make up the saved strings the tests
        // expect.
        WeaponState.CurrentRifleType = RiflesEnum.VSK94;
        WeaponState.CurrentBinocularisType = BinocularisEnum.x7;
        WeaponState.CurrentMeteoType = MeteoEnum.ZeroMeteo;
        // An empty LoadedScene means no map is selected; the map tests check that it returns to
        // this value.
        SelectMap.LoadedScene = "";
        SelectMap.AllMaps = null;
    }

    /// <summary>
    /// The class lists IDisposable itself, so the interface maps to this public method and not to
    /// the base one it hides; base.Dispose still runs last.
    /// </summary>
    public new void Dispose()
    {
        for (int i = 0; i < SettingProps.Length; i++) SettingProps[i].SetValue(null, _settings[i]);
        // Puts back the memory size that the loadout test lowers to 512.
        SystemInfo.systemMemorySize = 4096;
        // Clears the purchases and the reflected statics again, so a test that runs after this
        // class does not see them.
        FreshStart();
        base.Dispose();
    }

    static ButtonScript MainButton()
    {
        var button = new GameObject("MainButton", typeof(Button), typeof(ButtonScript));
        // The test that enables the button checks the Image on this child.
        Child(button, "Unavailable", typeof(Image));
        return button.GetComponent<ButtonScript>();
    }

    /// <summary>
    /// Builds card → Header (Text), ImageTime, Map (SelectMap) → Info (Text); depends goes to
    /// LevelDepend, so a card is shown only when its listed maps are won, as okop2 (needs the won
    /// okop1) and rock (needs okop2) show.
    /// </summary>
    static SelectMap Card(BattleMapSettings settings, string scene, LevelType type, params string[] depends)
    {
        var card = new GameObject(scene, typeof(Image));
        Child(card, "Header", typeof(Text));
        Child(card, "ImageTime");
        var map = Child(card, "Map").AddComponent<SelectMap>();
        map.SceneName = scene;
        map.LevelType = type;
        map.BattleMapSettings = settings;
        map.LevelDepend = depends.ToList();
        map.InfoText = Child(map.gameObject, "Info", typeof(Text)).GetComponent<Text>();
        return map;
    }

    static CurrentRifle Slot(CurrentRifle.TypeWindow window)
    {
        var slot = Screen<CurrentRifle>();
        slot.CurrentWindow = window;
        // The slot needs this child in place before its first frame.
        slot.CarctridgeButton = Child(slot.gameObject, "CarctridgeButton");
        return slot;
    }

    /// <summary>
    /// Simulates the end of a drag by setting the position first, because EndDrag decides from that
    /// position which slot, if any, takes the item.
    /// </summary>
    static void DropAt(PanMove pan, Vector2 position)
    {
        pan.CachedTransform.anchoredPosition = position;
        pan.EndDrag(null);
    }

    /// <summary>
    /// GetComponentInChildren checks the card itself first, which has only an Image, and then its
    /// children in order; Header was added before Map, so its Text is found before the Info Text
    /// under Map.
    /// </summary>
    static string Header(SelectMap map) { return map.transform.parent.GetComponentInChildren<Text>().text; }

    static bool Loading()
    {
        var helper = UnityEngine.Object.FindObjectOfType<SceneHelper>();
        // Reads the private doneLoading flag of the current SceneHelper; with no SceneHelper,
        // GetValue gets a null target for an instance field and throws.
        return !(bool)typeof(SceneHelper).GetField("doneLoading", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(helper);
    }

    [Fact]
    public void Loadout_lists_what_is_owned_and_what_is_dragged_onto_its_slot_is_equipped_shown_and_saved()
    {
        // 512 MB is low enough to trigger the memory warning and to turn the heavy settings off,
        // as the checks below show.
        SystemInfo.systemMemorySize = 512;
        // A rifle is listed only when its PlayerPrefs key is set, and binoculars are listed only
        // when the store holds their purchase.
        PlayerPrefs.SetInt("SVD", 1);
        BillingService.Owned.Add(PurchasesName.binoculars_rangefinder.ToString());
        MainButton();
        var rifle = Slot(CurrentRifle.TypeWindow.Rifle);
        var binoculars = Slot(CurrentRifle.TypeWindow.Binoculars);
        var meteo = Slot(CurrentRifle.TypeWindow.Meteo);
        var rifles = Loadout(false, rifle);
        var devices = Loadout(true, binoculars, meteo);
        EngineHost.Frame();

        // VSK94 is equipped, so the list holds only SVD; after SVD is equipped, VSK94 takes its
        // place in the list.
        Assert.Equal(new[] { RiflesEnum.SVD }, rifles.Weapons.Select(w => w.Rifle));
        Assert.Equal(L.String27, rifles.Text1.text);
        Assert.Equal("", rifles.Text2.text);
        Assert.Equal(new[] { BinocularisEnum.x8_RangeDetector }, devices.Weapons.Select(w => w.Binocularis));
        Assert.Equal(L.String26, rifle.Text.text);
        Assert.Equal(L.String156, binoculars.TextRifle91.text);
        Assert.Equal(L.String182, meteo.TextRifle101.text);
        Assert.Equal("60", rifle.TextRifle71.text);
        // The small memory warning, once, and the heavy settings off.
        Assert.Contains("RAM", Dialogs().Single().Content.text);
        Assert.Equal("True", PlayerPrefs.GetString("SpecificVariables"));
        Assert.False(GameSettings.IsDrawInstansing);

        // (400, 50) lands on the rifle slot; the panel then springs back to zero.
        DropAt(rifles.PanMove1, new Vector2(400f, 50f));
        Assert.Equal(RiflesEnum.SVD, WeaponState.CurrentRifleType);
        Assert.Equal(L.String27, rifle.Text.text);
        var svd = FirstPersonSniper.InitRifle(RiflesEnum.SVD, true);
        Assert.Equal(svd.RifleCaliberString, rifle.TextRifle21.text);
        Assert.Equal(svd.RifleAccuracy.ToString("0.00") + " MOA", rifle.TextRifle41.text);
        Assert.Equal("30", rifle.TextRifle71.text);
        Assert.Equal(new[] { RiflesEnum.VSK94 }, rifles.Weapons.Select(w => w.Rifle));
        Assert.Equal(Vector2.zero, rifles.PanMove1.CachedTransform.anchoredPosition);

        // (300, 0) lands on the binoculars slot, so the x8 goes on and the x7 goes back to the
        // list.
        DropAt(devices.PanMove1, new Vector2(300f, 0f));
        Assert.Equal(L.String157, binoculars.TextRifle91.text);
        // The binoculars taken off, dropped on the weather station's slot, leave the station on.
        Assert.Equal(BinocularisEnum.x7, devices.PanMove1.CurrentWeapon.Binocularis);
        DropAt(devices.PanMove1, new Vector2(300f, -200f));
        // The loadout is saved as "rifle;binoculars;meteo", in that order.
        Assert.Equal("SVD;x8_RangeDetector;ZeroMeteo", PlayerPrefs.GetString("PlayerAmmunition"));
    }

    [Fact]
    public void Loadout_drops_what_is_no_longer_owned_scrolls_its_list_and_ignores_a_drop_off_the_slot()
    {
        // The M110 is equipped but not owned (the store holds no purchase of it): it falls back to the VSK-94.
        WeaponState.CurrentRifleType = RiflesEnum.M110SASS;
        // VSS, SVD and SVU are listed in that order, three items for the panel's two text fields.
        foreach (var researched in new[] { "VSS", "SVD", "SVU" }) PlayerPrefs.SetInt(researched, 1);
        var rifle = Slot(CurrentRifle.TypeWindow.Rifle);
        MainButton();
        var rifles = Loadout(false, rifle);
        var down = new GameObject("Down", typeof(Image)).AddComponent<ScroolTab>();
        down.Panel = rifles;
        down.Direction = ScroolTab.ClickDirection.Down;
        EngineHost.Frame();

        Assert.Equal(RiflesEnum.VSK94, WeaponState.CurrentRifleType);
        Assert.StartsWith("VSK94;", PlayerPrefs.GetString("PlayerAmmunition"));
        Assert.Equal(new[] { RiflesEnum.VSS, RiflesEnum.SVD, RiflesEnum.SVU }, rifles.Weapons.Select(w => w.Rifle));

        // The scroll is animated, so frames have to run before the texts change.
        down.Click();
        EngineHost.Frames(10);
        Assert.Equal(L.String27, rifles.Text1.text);
        Assert.Equal(L.String28, rifles.Text2.text);
        // The list is already at its end, so another Down changes nothing; two UP calls then bring
        // back the top item.
        rifles.Down();
        Assert.Equal(L.String27, rifles.Text1.text);
        Assert.Equal(L.String28, rifles.Text2.text);
        rifles.UP();
        rifles.UP();
        Assert.Equal(L.String32, rifles.Text1.text);

        // (460, 0) is off the slot: the rifle does not change and the item returns to zero.
        DropAt(rifles.PanMove2, new Vector2(460f, 0f));
        Assert.Equal(RiflesEnum.VSK94, WeaponState.CurrentRifleType);
        Assert.Equal(Vector2.zero, rifles.PanMove2.CachedTransform.anchoredPosition);
    }

    [Fact]
    public void Mode_button_opens_the_modes_maps_with_locks_and_won_marks_and_the_chosen_map_loads()
    {
        // Load, change and Save, so the record is written to PlayerPrefs before any card reads it.
        var won = new LevelsPrefs();
        won.Load();
        won.Levels["LevelOkop1"] = 1;
        won.Save();

        // The default mode is realistic; a scene change needs two frames to finish.
        MainButton().Click();
        EngineHost.Frames(2);
        Assert.False(GameSettings.IsArcade);
        Assert.Equal("Battle", ActiveScene);

        var settings = new GameObject("Settings").AddComponent<BattleMapSettings>();
        var okop1 = Card(settings, "LevelOkop1", LevelType.LevelOkop1);
        var okop2 = Card(settings, "LevelOkop2", LevelType.LevelOkop2, "LevelOkop1");
        var rock = Card(settings, "LevelRock", LevelType.LevelRock, "LevelOkop1", "LevelOkop2");
        var button = MainButton();
        EngineHost.Frame();
        // The won map's header gets a star appended.
        Assert.Equal(L.String114 + "★", Header(okop1));
        Assert.Equal(L.String131, okop2.InfoText.text);
        Assert.True(okop2.gameObject.activeSelf);
        Assert.False(rock.gameObject.activeSelf);

        okop2.Click();
        Assert.True(button.GetComponent<Button>().enabled);
        Assert.False(button.transform.Find("Unavailable").GetComponent<Image>().enabled);
        // Loading the chosen map sets LoadedScene back to empty.
        button.Click();
        EngineHost.Frames(2);
        Assert.Equal("LevelOkop2", ActiveScene);
        Assert.Equal("", SelectMap.LoadedScene);

        // The arcade keeps its own progress: nothing won there yet.
        var arcade = MainButton();
        // Sets the button's private serialized _mode, which chooses the arcade instead of the
        // realistic battle.
        Serialized(arcade, "_mode", SelectGameHelp.SelType.Arcade);
        arcade.Click();
        EngineHost.Frames(2);
        Assert.True(GameSettings.IsArcade);
        Assert.Equal("SelectBattle", ActiveScene);
        settings = new GameObject("Settings").AddComponent<BattleMapSettings>();
        okop1 = Card(settings, "LevelOkop1", LevelType.LevelOkop1);
        okop2 = Card(settings, "LevelOkop2", LevelType.LevelOkop2, "LevelOkop1");
        EngineHost.Frame();
        Assert.Equal(L.String114, Header(okop1));
        Assert.False(okop2.gameObject.activeSelf);
    }

    [Fact]
    public void Selecting_a_map_clears_the_others_and_a_second_click_or_no_rifle_keeps_the_button_off()
    {
        var settings = new GameObject("Settings").AddComponent<BattleMapSettings>();
        var okop1 = Card(settings, "LevelOkop1", LevelType.LevelOkop1);
        var rock = Card(settings, "LevelRock", LevelType.LevelRock);
        var button = MainButton().GetComponent<Button>();
        EngineHost.Frame();

        // A second selection clears the first; clicking the selected map again clears it and turns
        // the button off.
        okop1.Click();
        rock.Click();
        Assert.False(okop1.IsEnabledMap);
        Assert.Equal("LevelRock", SelectMap.LoadedScene);
        rock.Click();
        Assert.Equal("", SelectMap.LoadedScene);
        Assert.False(button.enabled);

        // With no rifle equipped, selecting a map still leaves the button off.
        WeaponState.CurrentRifleType = RiflesEnum.None;
        okop1.Click();
        Assert.False(button.enabled);
    }

    [Fact]
    public void Settings_are_saved_when_the_screen_closes_and_a_level_applies_them_after_a_restart()
    {
        var screen = Screen<Settings>();
        EngineHost.Frame();
        Assert.Equal(L.String6, screen.TextHeader.text);

        // Each handler is called directly after its control is changed, in the order the screen's
        // controls call them.
        screen.ToggleShadow.isOn = true;
        screen.ToggleShadowCheck();
        screen.ToggleInstansing.isOn = false;
        screen.ToggleInstansingCheck();
        // A joystick speed that isn't whole must not stop the settings after it from loading.
        screen.SliderSpeedJoyRange.value = 2.5f;
        screen.SliderSpeedJoyChange();
        Assert.Equal("Joystick speed ( x2.5)", screen.TextSpeedJoy.text);
        // Leaving the screen is what saves the settings; PlayerPrefs.Save then writes them to the
        // file that survives the reset.
        UnityEngine.SceneManagement.SceneManager.LoadScene("Ammunition");
        PlayerPrefs.Save();

        // A restart: the saved file is all that is left.
        EngineHost.Reset();
        // Opposite values are set on purpose, so the checks below can only pass if Maps reads the
        // saved file.
        GameSettings.IsShadow = false;
        GameSettings.IsDrawInstansing = true;
        GameSettings.SpeedJoy = 0;

        // The MainCamera tag lets Camera.main find this camera; the sun-shaft effect on it is
        // where the sky light is expected to be attached.
        var camera = new GameObject("Camera", typeof(Camera), typeof(UnityStandardAssets.ImageEffects.SunShafts)) { tag = "MainCamera" };
        var maps = new GameObject("Maps").AddComponent<Maps>();
        maps.LightSun = new GameObject("Sun").AddComponent<Light>();
        maps.LightMoon = new GameObject("Moon").AddComponent<Light>();
        maps.LightSun.shadows = maps.LightMoon.shadows = LightShadows.Soft;
        maps.NaturesForSwitch = new[] { new GameObject("Trees") };
        maps.DetailsForSwitch = new[] { new GameObject("Grass") };
        maps.Sky = Child(maps.gameObject, "Sky");
        var skyLight = Child(maps.Sky, "Light", typeof(Light)).GetComponent<Light>();
        // The sky starts inactive and under Maps; the checks expect it turned on and moved to the
        // root.
        maps.Sky.SetActive(false);
        EngineHost.Frame();

        Assert.Equal(2.5f, GameSettings.SpeedJoy);
        Assert.True(GameSettings.IsShadow);
        Assert.Equal(LightShadows.Soft, maps.LightSun.shadows);
        Assert.True(maps.Sky.activeSelf);
        Assert.Null(maps.Sky.transform.parent);
        Assert.Equal(LightShadows.Hard, skyLight.shadows);
        Assert.Same(skyLight.transform, camera.GetComponent<UnityStandardAssets.ImageEffects.SunShafts>().sunTransform);
        Assert.False(maps.NaturesForSwitch[0].activeSelf);
        Assert.False(maps.DetailsForSwitch[0].activeSelf);
    }

    [Fact]
    public void Level_without_shadows_turns_its_lights_shadows_off_and_keeps_real_nature()
    {
        // A saved settings string that Maps reads at start; the expected light shadows and nature
        // follow from it.
        PlayerPrefs.SetString("GameSettings", "True;False;True;True;1;True;True;False;False;20;2000;0;False;True;True");
        var maps = new GameObject("Maps").AddComponent<Maps>();
        maps.LightSun = new GameObject("Sun").AddComponent<Light>();
        maps.LightMoon = new GameObject("Moon").AddComponent<Light>();
        maps.LightSun.shadows = maps.LightMoon.shadows = LightShadows.Soft;
        maps.NaturesForSwitch = new[] { new GameObject("Trees") };
        EngineHost.Frame();

        Assert.Equal(LightShadows.None, maps.LightSun.shadows);
        Assert.Equal(LightShadows.None, maps.LightMoon.shadows);
        Assert.True(maps.NaturesForSwitch[0].activeSelf);
    }

    [Fact]
    public void Help_pages_fill_their_texts_and_open_their_dialog_and_pages()
    {
        var help = Screen<Help>();
        var control = Screen<HelpControl>();
        var wiki = Screen<Wiki>();
        var about = Screen<AboutGame>();
        var info = new GameObject("Info").AddComponent<HelpInfo>();
        info.Info = HelpInfo.InfoType.Accuracy;
        var next = Screen<NextButton>();
        var privacy = Screen<Privacy>();
        EngineHost.Frame();

        Assert.Equal(L.String159, help.TextHeader.text);
        Assert.Equal("Aiming.", help.Text5.text);
        Assert.Equal(L.String161, control.TextFire.text);
        Assert.Equal(L.String165, control.TextMenu.text);
        Assert.Equal(L.String178, wiki.TextHeader.text);
        Assert.Equal("Not available for this region", wiki.TextInfo.text);
        Assert.Equal(L.String176, about.Text4.text);
        Assert.Equal("Privacy policy", privacy.TextButton.text);
        // The page buttons belong to the Russian pages.
        Assert.False(next.gameObject.activeSelf);

        // A second click while the dialog is open does not open another one; after OK and a frame,
        // a click opens a new one.
        info.Click();
        info.Click();
        var dialog = Dialogs().Single();
        Assert.Equal(L.String25, dialog.Capiton.text);
        Assert.Equal(L.String181, dialog.Content.text);
        dialog.ClickOk();
        EngineHost.Frame();
        info.Click();
        Assert.Single(Dialogs());

        privacy.Click();
        // The engine host records the opened URL rather than opening it.
        Assert.Single(Application.OpenedUrls);

        var language = Environment.GetEnvironmentVariable("LANGUAGE");
        // LocalizationManager caches its instance, so the cache is cleared after LANGUAGE changes
        // for the new value to be read, and cleared again in finally so later tests get the
        // language of the environment.
        var cached = typeof(LocalizationManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static);
        try
        {
            Environment.SetEnvironmentVariable("LANGUAGE", "ru");
            cached.SetValue(null, null);
            help = Screen<Help>();
            var back = Screen<BackButton>();
            back.TypeButton = BackNextType.Wiki1;
            EngineHost.Frame();
            // In Russian the header gets extra words and the back button shows; Wiki1 leads to the
            // scene "Wiki1Ru".
            Assert.Equal(L.String159 + " оружием.", help.TextHeader.text);
            Assert.True(back.gameObject.activeSelf);
            back.Click();
            EngineHost.Frame();
            Assert.Equal("Wiki1Ru", ActiveScene);
        }
        finally
        {
            Environment.SetEnvironmentVariable("LANGUAGE", language);
            cached.SetValue(null, null);
        }
    }

    [Fact]
    public void Statistics_show_the_totals_of_the_mode()
    {
        // The expected values match these numbers: 3 won of 4 battles gives 75.00%, 5 of 8 shots
        // gives 62.50%, and 1:1:40 (3700 s) over 4 battles gives 925 s, shown as 0:15:25.
        PlayerPrefs.SetString("GlobalResult", "1200;4;3;5;8;1;0;1;1;40;4");
        PlayerPrefs.SetString("ArcadeGlobalResult", "0;2;1;9;10;0;0;0;2;0;9");
        var stats = Screen<GlobalResultScript>();
        EngineHost.Frame();
        Assert.Equal(L.String88, stats.Victory.text);
        Assert.Equal("4", stats.BattleCount2.text);
        Assert.Equal("75.00%", stats.WonSt2.text);
        Assert.Equal("62.50%", stats.ShotSt2.text);
        Assert.Equal("0:1:1:40", stats.Time2.text);
        Assert.Equal("0:15:25", stats.TimeSt2.text);

        // In arcade mode the ArcadeGlobalResult key is read instead: 2 battles, and 9 of 10 shots
        // gives 90.00%.
        GameSettings.IsArcade = true;
        stats = Screen<GlobalResultScript>();
        EngineHost.Frame();
        Assert.Equal("2", stats.BattleCount2.text);
        Assert.Equal("90.00%", stats.ShotSt2.text);
    }

    [Fact]
    public void Statistics_with_no_battles_show_zeros()
    {
        // With no saved result nothing is divided: the rates show "0%" and the average time shows
        // "0:0:0".
        var stats = Screen<GlobalResultScript>();
        EngineHost.Frame();
        Assert.Equal("0", stats.BattleCount2.text);
        Assert.Equal("0%", stats.WonSt2.text);
        Assert.Equal("0%", stats.ShotSt2.text);
        Assert.Equal("0:0:0", stats.TimeSt2.text);
    }

    [Fact]
    public void Escape_goes_back_to_the_loadout_and_scenes_change_behind_the_loading_screen()
    {
        // Escape outside the loadout goes to the Ammunition scene.
        new GameObject("Return").AddComponent<Return>();
        Input.PressKey(KeyCode.Escape);
        EngineHost.Frame();
        Assert.Equal("Ammunition", ActiveScene);
        MainButton();
        Loadout(false, Slot(CurrentRifle.TypeWindow.Rifle));
        EngineHost.Frame();

        // On the loadout Escape asks before it quits.
        Input.PressKey(KeyCode.Escape);
        EngineHost.Frame();
        var ask = Dialogs().Single();
        Assert.Equal(L.String2, ask.Content.text);
        // The quit waits for the dialog's OK.
        Assert.False(Application.QuitRequested);
        // A loadout changed since the data were last written is written as the game quits.
        WeaponState.CurrentRifleType = RiflesEnum.SVD;
        new PlayerAmmunitionPrefs().Save();
        ask.ClickOk();
        Assert.True(Application.QuitRequested);
        // The quit writes PlayerPrefs to PlayerPrefs.json under persistentDataPath, where the
        // loadout string is found.
        Assert.Contains("SVD;x7;ZeroMeteo", System.IO.File.ReadAllText(System.IO.Path.Combine(Application.persistentDataPath, "PlayerPrefs.json")));

        new GameObject("Cartridges").AddComponent<ClicCartridges>().Click();
        // The change goes through the loading screen: on the frame of the click the scene is still
        // Ammunition and loading is in progress; after two frames Purchase is active and loading
        // is done.
        Assert.True(Loading());
        Assert.Equal("Ammunition", ActiveScene);
        EngineHost.Frames(2);
        Assert.Equal("Purchase", ActiveScene);
        Assert.False(Loading());

        // A scene that holds BattleMapSettings also sends Escape back to the loadout, here after
        // three frames.
        new GameObject("Settings").AddComponent<BattleMapSettings>();
        EngineHost.Frame();
        Input.PressKey(KeyCode.Escape);
        EngineHost.Frames(3);
        Assert.Equal("Ammunition", ActiveScene);
    }
}
