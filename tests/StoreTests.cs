/*
 * Drives the research list, the in-app store panels and the rating prompt through the same calls
 * their buttons make, then checks the outcome in PlayerPrefs, in the panels' visible children and
 * in the MessageWND dialogs that open. Each test builds its panels the way the scene holds them
 * and runs frames so their Start and Update code draws them. It answers each dialog and runs more
 * frames before checking. LeaveScene followed by a rebuild of the panels makes them read the saved
 * state again, as a new scene would. Static state outlives scene loads, so FreshStart resets it
 * both before and after every test.
 */
using System;
using System.Linq;
using System.Reflection;
using Billing;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scenes;

/// <summary>Research with experience, the in-app store and rating the game.</summary>
public class StoreTests : SceneTest, IDisposable
{
    /// <summary>The statics a start of the program begins with: no dialog open, no store handler, the loadout and the rating count not yet read.</summary>
    static void FreshStart()
    {
        // The store's paid flag, owned items and prices are cleared so no purchase outcome or
        // price carries over from another test.
        BillingService.Paid = false;
        BillingService.Owned.Clear();
        BillingService.Prices.Clear();
        PurchaseHelper.Actions = null;
        // The info, research and purchase dialog flags start false, matching a start with no
        // dialog open.
        WeaponPanelScript.IsShowWindowsForInfo = WeaponPanelScript.IsShowWindowsForResearch = WeaponPanelScript.IsShowHappendPurchase = false;
        // The private static _isInit is reset by reflection so the next Loadout reads the saved
        // loadout again instead of keeping an earlier read.
        typeof(AmmoPanel).GetField("_isInit", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        // The private static _counter is reset so the next battle result counts a new run; the
        // rating test resets it once per simulated run.
        typeof(LevelResult).GetField("_counter", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
    }

    /// <summary>
    /// Runs after SceneTest's constructor, so the engine, data folder and Level are already clean
    /// before the statics and the current rifle, binoculars and meteo device are set.
    /// </summary>
    public StoreTests()
    {
        FreshStart();
        GameSettings.IsArcade = GameSettings.IsNetwork = false;
        WeaponState.CurrentRifleType = RiflesEnum.VSK94;
        WeaponState.CurrentBinocularisType = BinocularisEnum.x7;
        WeaponState.CurrentMeteoType = MeteoEnum.ZeroMeteo;
    }

    /// <summary>
    /// StoreTests lists IDisposable again, so the interface maps to this Dispose rather than the
    /// hidden base one; it clears the statics, then lets the base reset the engine and delete the
    /// data folder.
    /// </summary>
    public new void Dispose()
    {
        FreshStart();
        base.Dispose();
    }

    /// <summary>
    /// A key never written reads as 0, which the tests rely on for rifles not yet researched and
    /// for no current research.
    /// </summary>
    static int Pref(string key) { return PlayerPrefs.GetInt(key); }

    /// <summary>A panel of the research or store list as the scene holds it: its background with name, count and lock, and its button.</summary>
    static T ListPanel<T>(string name) where T : Component
    {
        // The panel scripts and the Offered/Locked helpers find these children by path, such as
        // "WeaponPanel2/Lock", so the names must match exactly.
        var go = new GameObject(name, typeof(Image));
        var back = Child(go, "WeaponPanel2", typeof(Image));
        Child(back, "CanvasTextWeapon", typeof(Text));
        Child(back, "CanvasTextWeapon1", typeof(Text));
        // The experience text and the lock start hidden; the panel's own code decides whether to
        // show them.
        Child(back, "CanvasTextExp", typeof(Text)).SetActive(false);
        Child(back, "Lock", typeof(Image)).SetActive(false);
        Child(Child(go, "WeaponBotton", typeof(Image), typeof(Button)), "Text", typeof(Text));
        return go.AddComponent<T>();
    }

    static WeaponPanelScript Research(RiflesEnum rifle, RiflesEnum previous, int experience)
    {
        var panel = ListPanel<WeaponPanelScript>(rifle.ToString());
        panel.Rifle = rifle;
        panel.PreviosRifle = previous;
        panel.ExperienceForResearch = experience;
        return panel;
    }

    /// <summary>
    /// The product, its consumable flag and its price text are private serialized fields, so they
    /// are set by reflection through Serialized.
    /// </summary>
    static PurchaseWeaponPanel Product(PurchasesName product, bool consumable)
    {
        var panel = ListPanel<PurchaseWeaponPanel>(product.ToString());
        Serialized(panel, "_profuctName", product);
        Serialized(panel, "_isConsumable", consumable);
        Serialized(panel, "_priceText", Child(panel.gameObject, "Price", typeof(Text)).GetComponent<Text>());
        return panel;
    }

    /// <summary>
    /// True while the panel's button is shown, meaning research or purchase is still offered.
    /// </summary>
    static bool Offered(Component panel) { return panel.transform.Find("WeaponBotton").gameObject.activeSelf; }

    static bool Locked(Component panel) { return panel.transform.Find("WeaponPanel2/Lock").gameObject.activeSelf; }

    /// <summary>The buy button pressed and its confirmation answered yes.</summary>
    static void Buy(PurchaseWeaponPanel panel)
    {
        // The click opens a confirmation after some frames; Single fails unless exactly one dialog
        // is open, and its text must be the purchase question before it is answered yes.
        panel.ClickButton();
        EngineHost.Frames(10);
        var ask = Dialogs().Single();
        Assert.Equal(L.String37, ask.Content.text);
        ask.ClickOk();
        EngineHost.Frames(2);
    }

    static void LeaveScene(string next)
    {
        // Loading a scene plus one frame lets the engine drop the old scene's objects before the
        // next panels are built.
        UnityEngine.SceneManagement.SceneManager.LoadScene(next);
        EngineHost.Frame();
    }

    [Fact]
    public void Research_spends_experience_into_the_rifle_until_it_is_researched_and_it_joins_the_loadout()
    {
        PlayerPrefs.SetInt("experience", 1000);
        Research(RiflesEnum.VSK94, RiflesEnum.None, 0);
        var svd = Research(RiflesEnum.SVD, RiflesEnum.VSK94, 1500);
        // One frame runs the panels' Start, which fills the texts and buttons from the saved
        // prefs.
        EngineHost.Frame();
        Assert.Equal(L.String27, svd.transform.Find("WeaponPanel2/CanvasTextWeapon").GetComponent<Text>().text);
        Assert.True(Offered(svd));

        svd.ClickInfo();
        var info = Dialogs().Single();
        Assert.Equal(L.String27 + "(" + L.String51 + ")", info.Capiton.text);
        Assert.Equal(L.String33, info.Content.text);
        info.ClickOk();
        EngineHost.Frames(10);

        // The 1000 points go into the SVD, which is then the rifle being researched.
        svd.MessageClick();
        // The pool holds 1000 and the SVD costs 1500, so the confirmation asks to invest rather
        // than to buy.
        var confirm = Dialogs().Single();
        Assert.Equal(L.String24, confirm.Content.text);
        confirm.ClickOk();
        EngineHost.Frame();
        Assert.Equal((0, 1000, (int)RiflesEnum.SVD), (Pref("experience"), Pref("SVDexperienceforresearchweapon"), Pref("currentresearchweapon")));
        // 1000 of the 1500 needed shows as 66%.
        Assert.Equal("66%", svd.GetExpTextAndActivate().text);
        Assert.Equal(Color.yellow, svd.GetComponent<Image>().color);
        Assert.False(Offered(svd));

        // A battle's experience goes to the rifle being researched; next time the list is drawn
        // the SVD is done and what is over goes back to the pool.
        svd.UpdateExperience(700);
        LeaveScene("Research");
        Research(RiflesEnum.VSK94, RiflesEnum.None, 0);
        svd = Research(RiflesEnum.SVD, RiflesEnum.VSK94, 1500);
        EngineHost.Frame();
        // 1000 invested plus 700 earned makes 1700, so the SVD is researched and the extra 200
        // goes back to the pool.
        Assert.Equal((1, 200, 0), (Pref("SVD"), Pref("experience"), Pref("currentresearchweapon")));
        Assert.Equal(Color.white, svd.GetComponent<Image>().color);

        LeaveScene("Ammunition");
        var rifles = Loadout(false);
        EngineHost.Frame();
        // The rifle list holds exactly the SVD.
        Assert.Equal(new[] { RiflesEnum.SVD }, rifles.Weapons.Select(w => w.Rifle));
        Assert.Equal(L.String27, rifles.Text1.text);
    }

    [Fact]
    public void Research_goes_in_order_needs_a_confirmation_and_buys_a_rifle_at_once_when_experience_covers_it()
    {
        PlayerPrefs.SetInt("experience", 4000);
        Research(RiflesEnum.VSK94, RiflesEnum.None, 0);
        var svd = Research(RiflesEnum.SVD, RiflesEnum.VSK94, 1500);
        var svu = Research(RiflesEnum.SVU, RiflesEnum.SVD, 2000);
        EngineHost.Frame();
        // The panel shows the cost with 0% progress, since nothing is invested yet.
        Assert.Equal("1500(0%)", svd.GetExpTextAndActivate().text);
        // The SVU follows the SVD, so it is not offered until the SVD is researched.
        Assert.False(Offered(svu));

        // Cancelled: nothing spent; a second click while the question is open opens no second one.
        svd.MessageClick();
        // The second click is ignored; Single proves only one question opened.
        svd.MessageClick();
        Dialogs().Single().ClickCancel();
        EngineHost.Frame();
        Assert.Equal(4000, Pref("experience"));

        svd.MessageClick();
        Dialogs().Single().ClickOk();
        EngineHost.Frame();
        // 4000 covers the 1500 at once: the SVD is researched, 2500 stays in the pool and no rifle
        // is left in research.
        Assert.Equal((1, 2500, 0), (Pref("SVD"), Pref("experience"), Pref("currentresearchweapon")));
        Assert.False(svd.GetExpTextAndActivate().gameObject.activeSelf);
        Assert.True(Offered(svu));
    }

    [Fact]
    public void Research_of_a_rifle_with_experience_already_in_it_takes_only_what_is_left_from_the_pool()
    {
        // 1000 went into the SVD before another rifle's research returned 2500 to the pool.
        PlayerPrefs.SetInt("experience", 2500);
        PlayerPrefs.SetInt("SVDexperienceforresearchweapon", 1000);
        Research(RiflesEnum.VSK94, RiflesEnum.None, 0);
        var svd = Research(RiflesEnum.SVD, RiflesEnum.VSK94, 1500);
        EngineHost.Frame();

        // The SVD needs 1500 - 1000 = 500 more, so the pool drops from 2500 to 2000 and the SVD's
        // invested total reaches 1500.
        svd.MessageClick();
        Dialogs().Single().ClickOk();
        EngineHost.Frame();
        Assert.Equal((1, 2000, 1500), (Pref("SVD"), Pref("experience"), Pref("SVDexperienceforresearchweapon")));
    }

    [Fact]
    public void Store_unpaid_refuses_the_purchase_grants_nothing_and_keeps_the_panel_locked()
    {
        var awm = Product(PurchasesName.awm_rifle, false);
        awm.Rifle = RiflesEnum.AWM;
        EngineHost.Frame();
        Assert.True(Locked(awm));
        Assert.Equal(L.String36, awm.GetButtonText().text);

        // With Paid false, confirming grants nothing and shows no success dialog.
        Buy(awm);
        Assert.Empty(Dialogs());
        Assert.True(Locked(awm));
        Assert.True(Offered(awm));
        Assert.False(PlayerPrefs.HasKey("awm_rifle"));

        LeaveScene("Ammunition");
        Assert.Empty(Loadout(false).Weapons);
    }

    [Fact]
    public void Store_paid_grants_the_pack_or_the_item_and_shows_the_success_dialog()
    {
        BillingService.Paid = true;
        BillingService.Prices["caliber300_consume"] = "0.99 USD";
        // 60 cartridges saved before the purchase; the pack adds 100, so 160 is expected
        // afterwards.
        new PlayerPrefsAmmo().Save("СartridgeAmmo", new CartridgeAmmo { Ammo762_300WM = 60 });
        var pack = Product(PurchasesName.caliber300_consume, true);
        var small = Product(PurchasesName.experience_small_consume, true);
        var big = Product(PurchasesName.experience_big_consume, true);
        var awm = Product(PurchasesName.awm_rifle, false);
        awm.Rifle = RiflesEnum.AWM;
        var rangefinder = Product(PurchasesName.binoculars_rangefinder, false);
        rangefinder.Binoculars = BinocularisEnum.x8_RangeDetector;
        var calculator = Product(PurchasesName.meteostation2, false);
        calculator.Meteo = MeteoEnum.MeteoWithBallisticCalc;
        EngineHost.Frame();
        Assert.Equal(L.String102 + " .300WM", pack.transform.Find("WeaponPanel2/CanvasTextWeapon").GetComponent<Text>().text);
        Assert.Equal("0.99 USD", pack.PriceText.text);

        pack.ClickInfo();
        var info = Dialogs().Single();
        Assert.StartsWith(L.String144 + " .300WM (100 " + L.String104 + "). " + L.String103 + " " + L.String224, info.Content.text);
        Assert.EndsWith(L.String151 + "60. ", info.Content.text);
        info.ClickOk();
        EngineHost.Frames(10);

        // A pack is credited with the success dialog; an item is owned once the store holds it.
        foreach (var panel in new[] { pack, small, big, awm, rangefinder, calculator })
        {
            Buy(panel);
            // A non-consumable item opens no success dialog; it is checked afterwards through its
            // lock, its button and the loadout.
            if (!panel.IsConsumable) { Assert.Empty(Dialogs()); continue; }
            var done = Dialogs().Single();
            Assert.Equal(L.String105, done.Content.text);
            done.ClickOk();
            EngineHost.Frames(10);
        }
        Assert.Equal(160, new PlayerPrefsAmmo().Load("СartridgeAmmo").Ammo762_300WM);
        // The small pack adds 5000 (as the next test shows), so the big pack accounts for the
        // other 12000 of 17000 from an empty pool.
        Assert.Equal(17000, Pref("experience"));
        Assert.False(Locked(awm));
        // An owned item is no longer offered.
        Assert.False(Offered(calculator));

        LeaveScene("Ammunition");
        var rifles = Loadout(false);
        var devices = Loadout(true);
        EngineHost.Frame();
        Assert.Equal(new[] { RiflesEnum.AWM }, rifles.Weapons.Select(w => w.Rifle));
        // The device list also holds entries for the other device kind, so None values are
        // filtered out before comparing.
        Assert.Equal(new[] { BinocularisEnum.x8_RangeDetector }, devices.Weapons.Select(w => w.Binocularis).Where(b => b != BinocularisEnum.None));
        Assert.Equal(new[] { MeteoEnum.MeteoWithBallisticCalc }, devices.Weapons.Select(w => w.Meteo).Where(m => m != MeteoEnum.None));
    }

    [Fact]
    public void Store_stops_selling_cartridges_at_400_and_experience_at_13000_and_experience_bought_during_research_goes_to_the_rifle()
    {
        BillingService.Paid = true;
        // 399 cartridges is under the 400 limit, so that pack is still sold; 400 is at the limit,
        // so the other is not.
        new PlayerPrefsAmmo().Save("СartridgeAmmo", new CartridgeAmmo { Ammo762 = 399, Ammo9 = 400 });
        PlayerPrefs.SetInt("experience", 12999);
        var svd = Product(PurchasesName.caliber762_consume, true);
        var vss = Product(PurchasesName.caliber9_consume, true);
        var exp = Product(PurchasesName.experience_small_consume, true);
        EngineHost.Frame();
        Assert.True(Offered(svd));
        Assert.False(Offered(vss));
        Assert.True(Offered(exp));

        Buy(svd);
        Dialogs().Single().ClickOk();
        EngineHost.Frames(10);
        // 399 + 100 = 499, which is over the limit, so the pack stops being sold.
        Assert.Equal(499, new PlayerPrefsAmmo().Load("СartridgeAmmo").Ammo762);
        Assert.False(Offered(svd));

        // With the SVU in research, the small pack's 5000 goes into the SVU and the pool stays at
        // 12999, so experience is still offered.
        PlayerPrefs.SetInt("currentresearchweapon", (int)RiflesEnum.SVU);
        Buy(exp);
        Dialogs().Single().ClickOk();
        EngineHost.Frames(10);
        Assert.Equal((12999, 5000), (Pref("experience"), Pref("SVUexperienceforresearchweapon")));
        Assert.True(Offered(exp));

        PlayerPrefs.SetInt("currentresearchweapon", 0);
        // With no research running, 12999 + 5000 = 17999 goes to the pool, at or over 13000, so
        // experience stops being sold.
        Buy(exp);
        Dialogs().Single().ClickOk();
        EngineHost.Frames(10);
        Assert.Equal(17999, Pref("experience"));
        Assert.False(Offered(exp));
    }

    static LevelResult BattleResult()
    {
        // One frame runs LevelResult's Start, which counts the run and decides whether to ask for
        // a rating.
        var result = new GameObject("LevelResult").AddComponent<LevelResult>();
        EngineHost.Frame();
        return result;
    }

    /// <summary>
    /// Finds the rating question by its text; null when none is open.
    /// </summary>
    static MessageWND RatingAsk() { return Dialogs().SingleOrDefault(d => d.Content.text == L.String190); }

    [Fact]
    public void Rating_opens_the_store_page_is_remembered_and_then_no_battle_result_asks()
    {
        var voite = new GameObject("Voite", typeof(Button)).AddComponent<VoiteScript>();
        voite.TextButton = Child(voite.gameObject, "Text", typeof(Text)).GetComponent<Text>();
        EngineHost.Frame();
        Assert.Equal("Leave a review", voite.TextButton.text);

        voite.Click();
        // The click opens the store page and marks the game as rated.
        Assert.StartsWith("http://play.google.com/store/apps/details?id=", Application.OpenedUrls.Single());
        Assert.True(new VoiteCounter().IsVoite());

        // Once rated, a battle result neither asks nor changes the stored count.
        PlayerPrefs.SetString("VoiteCounter", "7");
        LeaveScene("BattleResult");
        BattleResult();
        Assert.Null(RatingAsk());
        Assert.Equal("7", PlayerPrefs.GetString("VoiteCounter"));
    }

    [Fact]
    public void Battle_result_asks_for_a_rating_from_the_fifth_run_with_a_battle_once_per_result_until_rated()
    {
        // Five simulated program runs with two battle results each; resetting _counter starts a
        // new run, so the count rises once per run.
        for (int run = 1; run <= 5; run++)
        {
            // A run of the program with two battles in it: the count goes up once.
            typeof(LevelResult).GetField("_counter", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
            foreach (var battle in new[] { 1, 2 })
            {
                LeaveScene("BattleResult");
                BattleResult();
                if (run < 5) Assert.Null(RatingAsk());
                else Assert.Equal(2, Dialogs().Length);
            }
            Assert.Equal(run, new VoiteCounter().VoiteCounterLoad());
        }

        // Declined: it asks again at the next result; accepted: the store page opens and it asks no more.
        RatingAsk().ClickCancel();
        LeaveScene("BattleResult");
        BattleResult();
        RatingAsk().ClickOk();
        Assert.Single(Application.OpenedUrls);
        Assert.True(new VoiteCounter().IsVoite());
        LeaveScene("BattleResult");
        BattleResult();
        Assert.Null(RatingAsk());
    }
}
