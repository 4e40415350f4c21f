/*
 * Builds a list of items the player can switch to, either rifles or binoculars and weather units
 * depending on IsAmo, and shows two adjacent entries of it in two panel slots. Reload rebuilds the
 * list from WeaponState and ownership checks, marks the first two entries First and Second, and
 * calls UpdatePanels. UP and Down then move that pair one step along the list by rewriting the
 * markers. UpdatePanels reads the markers back and copies each marked entry's text, sprite and
 * Weapon into the matching Text, Image and PanMove. Equipped types live in the shared WeaponState,
 * which Awake loads once per run and Reload saves when it falls back to a default.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AmmoPanel : PurchaseHelper
{
    /// <summary>
    /// Selects the list Reload builds: true gives binoculars and weather units, false gives rifles.
    /// When false, Escape in Update also opens the quit prompt.
    /// </summary>
    [SerializeField]
    private bool _isAmo;

    /// <summary>
    /// Label of the first slot, filled from the entry marked First; the second-slot widgets mirror
    /// these for the entry marked Second.
    /// </summary>
    [SerializeField]
    private Text _text1;

    [SerializeField]
    private Text _text2;

    /// <summary>
    /// Image of the first slot; UpdatePanels makes it fully transparent when the slot is empty and
    /// white when it shows a sprite.
    /// </summary>
    [SerializeField]
    private Image _image1;

    [SerializeField]
    private Image _image2;

    /// <summary>
    /// Receives the Weapon shown in the first slot, or null when that slot is empty.
    /// </summary>
    [SerializeField]
    private PanMove _panMove1;

    [SerializeField]
    private PanMove _panMove2;

    private Rect _messMenuRect;

    private bool _isMessWind;

    /// <summary>
    /// Static, so it is shared by every AmmoPanel and outlives scene loads; only the first panel to
    /// wake reads the saved loadout.
    /// </summary>
    private static bool _isInit;

    // Properties
    public PanMove PanMove2
    {
        get { return _panMove2; }
        set { _panMove2 = value; }
    }

    public PanMove PanMove1
    {
        get { return _panMove1; }
        set { _panMove1 = value; }
    }

    public Text Text1
    {
        get { return _text1; }
        set { _text1 = value; }
    }

    public Text Text2
    {
        get { return _text2; }
        set { _text2 = value; }
    }

    public Image Image1
    {
        get { return _image1; }
        set { _image1 = value; }
    }

    public Image Image2
    {
        get { return _image2; }
        set { _image2 = value; }
    }

    public bool IsAmo
    {
        get { return _isAmo; }
        set { _isAmo = value; }
    }


    /// <summary>
    /// Candidates shown by the panel, in scroll order. At most one entry should carry First and one
    /// Second; UP, Down and UpdatePanels each act on the first entry they find with a marker.
    /// </summary>
    public List<Weapon> Weapons = new List<Weapon>();


    // Methods
    protected override void Awake()
    {
        base.Awake();
        // Loads WeaponState from PlayerPrefs once per run, so that later Reload calls see the
        // saved types; if nothing is stored yet, Load writes the current ones.
        if (!_isInit)
        {
            PlayerAmmunitionPrefs playerAmmunitionPrefs = new PlayerAmmunitionPrefs();
            playerAmmunitionPrefs.Load();
            _isInit = true;
        }
    }

    private void Start()
    {
        // Reload runs after LevelStarted, and after Awake has loaded the saved loadout, so the
        // list reflects the stored equipped types.
        SceneHelper.LevelStarted();
        Reload();
    }


    /// <summary>
    /// Scrolls the shown pair one entry back. With entries A, B, C, where B is marked First and C
    /// Second, it clears C, marks B Second and A First, then refreshes. Nothing changes when the
    /// First entry is at index 0, when no entry is First, or when no entry is Second.
    /// </summary>
    public void UP()
    {
        Weapon weapon = null;
        for (int i = 0; i < Weapons.Count; i++)
        {
            Weapon p = Weapons[i];
            if (p.CurrentPosition != Position.First)
            {
                continue;
            }

            weapon = p;
            int previousIndex = i - 1;
            // The First entry is already at the start of the list, so there is nothing earlier to
            // show.
            if (previousIndex < 0)
            {
                break;
            }

            Weapon second = null;
            for (int j = 0; j < Weapons.Count; j++)
            {
                Weapon p1 = Weapons[j];
                if (p1.CurrentPosition != Position.Second)
                {
                    continue;
                }

                second = p1;
                if (second != null)
                {
                    // The old second entry drops out of view before the markers shift, so only two
                    // entries stay marked.
                    second.CurrentPosition = Position.None;
                }

                weapon.CurrentPosition = Position.Second;
                Weapons[previousIndex].CurrentPosition = Position.First;
                UpdatePanels();
                return;
            }

            return;
        }
    }

    /// <summary>
    /// Scrolls one entry forward, the mirror of UP. With A marked First and B Second in A, B, C, it
    /// clears A, marks B First and C Second. It does nothing when the Second entry is the last one,
    /// or when no entry is marked Second or First.
    /// </summary>
    public void Down()
    {
        Weapon weapon = null;
        for (int i = 0; i < Weapons.Count; i++)
        {
            Weapon p = Weapons[i];
            if (p.CurrentPosition != Position.Second)
            {
                continue;
            }

            weapon = p;
            int nextIndex = i + 1;
            if (nextIndex > Weapons.Count - 1)
            {
                break;
            }

            Weapon first = null;
            for (int j = 0; j < Weapons.Count; j++)
            {
                Weapon p1 = Weapons[j];
                if (p1.CurrentPosition != Position.First)
                {
                    continue;
                }

                first = p1;
                if (first != null)
                {
                    first.CurrentPosition = Position.None;
                }

                weapon.CurrentPosition = Position.First;
                // nextIndex is in range because the check above stops when the Second entry is the
                // last one.
                Weapons[nextIndex].CurrentPosition = Position.Second;
                UpdatePanels();
                return;
            }

            return;
        }
    }


    /// <summary>
    /// Finds the first entry marked First and the first marked Second, in index order, and passes
    /// both to the overload; either may be null.
    /// </summary>
    private void UpdatePanels()
    {
        Weapon first = null;
        int i = 0;
        while (i < Weapons.Count)
        {
            Weapon weapon = Weapons[i];
            if (weapon.CurrentPosition != Position.First)
            {
                i++;
            }
            else
            {
                first = weapon;
                break;
            }
        }

        Weapon next = null;
        foreach (Weapon weapon in Weapons)
        {
            if (weapon.CurrentPosition != Position.Second)
            {
                continue;
            }

            next = weapon;
            break;
        }

        UpdatePanels(first, next);
    }

    private void UpdatePanels(Weapon first, Weapon next)
    {
        // Both slots are cleared first so that a slot with no marked entry shows no text, no
        // sprite and a transparent image instead of its previous contents.
        PanMove1.CurrentWeapon = null;
        PanMove2.CurrentWeapon = null;
        Text1.text = "";
        Text2.text = "";
        Image1.sprite = null;
        Image1.color = new Color(0f, 0f, 0f, 0f);
        Image2.sprite = null;
        Image2.color = new Color(0f, 0f, 0f, 0f);
        if (first != null)
        {
            PanMove1.CurrentWeapon = first;
            Text1.text = first.Text;
            Image1.sprite = first.Image;
            // White leaves the sprite's own colours untinted.
            Image1.color = Color.white;
        }

        if (next != null)
        {
            PanMove2.CurrentWeapon = next;
            Text2.text = next.Text;
            Image2.sprite = next.Image;
            Image2.color = Color.white;
        }
    }


    private void Update()
    {
        // In Unity the Android back key also reports as Escape. The quit prompt opens only in the
        // rifle list; in the equipment list Escape does nothing here.
        if (!IsAmo && Input.GetKeyDown(KeyCode.Escape))
        {
            MessageWindow();
        }
    }

    private void MessageWindow()
    {
        // The yes callback quits the application and the cancel callback does nothing. The last
        // argument creates the window by instantiating whatever object it is given.
        SniperWindwosMessage.ShowYesCancel(LocalizationManager.Instance.LocalizationCollection.String3,
            LocalizationManager.Instance.LocalizationCollection.String2, () => { Application.Quit(); }, () => { },
            (obj) => Instantiate(obj));
    }


    /// <summary>
    /// Rebuilds Weapons from new entries, so no old slot markers carry over. An item counts as
    /// owned when the store purchase check passes, its global variable is 1, or
    /// WeaponState.HappyDevice is set. The equipped item is skipped. If it is no longer owned, the
    /// equipped type falls back to x7, ZeroMeteo or VSK94 and the loadout is saved.
    /// The order of the Add calls is the scroll order.
    /// </summary>
    public override void Reload()
    {
        Weapons.Clear();
        // Set when an equipped item turned out not to be owned and was replaced by a default. It
        // decides whether the list is pruned and the loadout saved at the end.
        bool flag = false;
        if (IsAmo)
        {
            // x7 binoculars and ZeroMeteo weather have no ownership check; they are listed whenever
            // something else is equipped.
            if (WeaponState.CurrentBinocularisType != BinocularisEnum.x7)
            {
                Weapon weapon = new Weapon
                {
                    Binocularis = BinocularisEnum.x7,
                    Text = WeaponPanelScript.GetBinocularsName(BinocularisEnum.x7),
                    Image = GetBinocularisTexture(BinocularisEnum.x7)
                };
                Weapons.Add(weapon);
            }

            // Each ownership check pairs with an if/else. Owned and not equipped adds the item,
            // and equipped but not owned falls back to the default. Equipped and owned, or neither
            // equipped nor owned, adds nothing.
            bool flag1 = GetPurschesAndUpdateInStore(PurchasesName.binoculars_rangefinder.ToString()) ||
                         GetGlobalVariableAsInt(PurchasesName.binoculars_rangefinder.ToString()) == 1 || WeaponState.HappyDevice;
            if (WeaponState.CurrentBinocularisType != BinocularisEnum.x8_RangeDetector && flag1)
            {
                Weapon weapon1 = new Weapon
                {
                    Binocularis = BinocularisEnum.x8_RangeDetector,
                    Text = WeaponPanelScript.GetBinocularsName(BinocularisEnum.x8_RangeDetector),
                    Image = GetBinocularisTexture(BinocularisEnum.x8_RangeDetector)
                };
                Weapons.Add(weapon1);
            }
            else if (WeaponState.CurrentBinocularisType == BinocularisEnum.x8_RangeDetector && !flag1)
            {
                // Checks run in list order, so later checks see the fallback. Here the speed
                // detector check below runs with x7 equipped and lists it if owned. x7, added
                // earlier while the range detector was equipped, is removed by the pruning at the
                // end.
                WeaponState.CurrentBinocularisType = BinocularisEnum.x7;
                flag = true;
            }

            flag1 = GetPurschesAndUpdateInStore(PurchasesName.binoculars_speed_detector.ToString()) ||
                    GetGlobalVariableAsInt(PurchasesName.binoculars_speed_detector.ToString()) == 1 ||
                    WeaponState.HappyDevice;
            if (WeaponState.CurrentBinocularisType != BinocularisEnum.x8_SpeedDetector && flag1)
            {
                Weapon weapon2 = new Weapon
                {
                    Binocularis = BinocularisEnum.x8_SpeedDetector,
                    Text = WeaponPanelScript.GetBinocularsName(BinocularisEnum.x8_SpeedDetector),
                    Image = GetBinocularisTexture(BinocularisEnum.x8_SpeedDetector)
                };
                Weapons.Add(weapon2);
            }
            else if (WeaponState.CurrentBinocularisType == BinocularisEnum.x8_SpeedDetector && !flag1)
            {
                WeaponState.CurrentBinocularisType = BinocularisEnum.x7;
                flag = true;
            }

            if (WeaponState.CurrentMeteoType != MeteoEnum.ZeroMeteo)
            {
                Weapon weapon3 = new Weapon
                {
                    Meteo = MeteoEnum.ZeroMeteo,
                    Text = WeaponPanelScript.GetMeteoName(MeteoEnum.ZeroMeteo),
                    Image = GetMeteoTexture(MeteoEnum.ZeroMeteo)
                };
                Weapons.Add(weapon3);
            }

            bool flag2 = GetPurschesAndUpdateInStore(PurchasesName.meteostation1.ToString()) ||
                         GetGlobalVariableAsInt(PurchasesName.meteostation1.ToString()) == 1 || WeaponState.HappyDevice;
            if (WeaponState.CurrentMeteoType != MeteoEnum.SimpleMeteo && flag2)
            {
                Weapon weapon4 = new Weapon
                {
                    Meteo = MeteoEnum.SimpleMeteo,
                    Text = WeaponPanelScript.GetMeteoName(MeteoEnum.SimpleMeteo),
                    Image = GetMeteoTexture(MeteoEnum.SimpleMeteo)
                };
                Weapons.Add(weapon4);
            }
            else if (WeaponState.CurrentMeteoType == MeteoEnum.SimpleMeteo && !flag2)
            {
                // Weather units follow the same pattern with ZeroMeteo as the fallback, so the
                // meteostation2 check below then sees ZeroMeteo as equipped.
                WeaponState.CurrentMeteoType = MeteoEnum.ZeroMeteo;
                flag = true;
            }

            flag2 = GetPurschesAndUpdateInStore(PurchasesName.meteostation2.ToString()) ||
                    GetGlobalVariableAsInt(PurchasesName.meteostation2.ToString()) == 1 || WeaponState.HappyDevice;
            if (WeaponState.CurrentMeteoType != MeteoEnum.MeteoWithBallisticCalc && flag2)
            {
                Weapon weapon5 = new Weapon
                {
                    Meteo = MeteoEnum.MeteoWithBallisticCalc,
                    Text = WeaponPanelScript.GetMeteoName(MeteoEnum.MeteoWithBallisticCalc),
                    Image = GetMeteoTexture(MeteoEnum.MeteoWithBallisticCalc)
                };
                Weapons.Add(weapon5);
            }
            else if (WeaponState.CurrentMeteoType == MeteoEnum.MeteoWithBallisticCalc && !flag2)
            {
                WeaponState.CurrentMeteoType = MeteoEnum.ZeroMeteo;
                flag = true;
            }
        }
        else
        {
            // VSK94 is always owned because its variable is forced to 1 here, which keeps
            // it a valid fallback for every rifle branch below.
            if (GetGlobalVariableAsInt(RiflesEnum.VSK94.ToString()) != 1)
            {
                SaveGlobalVariableInt(RiflesEnum.VSK94.ToString(), 1);
            }

            bool num = GetGlobalVariableAsInt(RiflesEnum.VSK94.ToString()) == 1;
            // A None rifle becomes VSK94 and is therefore left out of the list as
            // the equipped one. This change alone does not set flag, so it is not saved by this
            // call.
            if (WeaponState.CurrentRifleType == RiflesEnum.None)
            {
                WeaponState.CurrentRifleType = RiflesEnum.VSK94;
            }

            // This runs after the None fallback, so a player with no rifle never sees VSK94
            // listed.
            if (WeaponState.CurrentRifleType != RiflesEnum.VSK94 && num)
            {
                Weapon weapon6 = new Weapon
                {
                    Rifle = RiflesEnum.VSK94,
                    Text = WeaponPanelScript.GetName(RiflesEnum.VSK94),
                    Image = GetRifleTexture(RiflesEnum.VSK94)
                };
                Weapons.Add(weapon6);
            }

            // Most rifles count as owned only through their global variable or HappyDevice.
            // M110SASS, M40A5 and AWM also accept a store purchase.
            bool num1 = GetGlobalVariableAsInt(RiflesEnum.VSS.ToString()) == 1 || WeaponState.HappyDevice;
            if (WeaponState.CurrentRifleType != RiflesEnum.VSS && num1)
            {
                Weapon weapon7 = new Weapon
                {
                    Rifle = RiflesEnum.VSS,
                    Text = WeaponPanelScript.GetName(RiflesEnum.VSS),
                    Image = GetRifleTexture(RiflesEnum.VSS)
                };
                Weapons.Add(weapon7);
            }
            else if (WeaponState.CurrentRifleType == RiflesEnum.VSS && !num1)
            {
                // For example, an equipped VSS that is no longer owned becomes VSK94 and sets
                // flag. VSK94 was added above while VSS was still equipped, so the final pruning
                // takes it out again.
                WeaponState.CurrentRifleType = RiflesEnum.VSK94;
                flag = true;
            }

            // M110SASS counts as owned through the store check, its purchase-name variable or
            // HappyDevice. Its variable key comes from PurchasesName, not RiflesEnum.
            num1 = GetPurschesAndUpdateInStore(PurchasesName.m110_sass.ToString()) ||
                   GetGlobalVariableAsInt(PurchasesName.m110_sass.ToString()) == 1 || WeaponState.HappyDevice;
            if (WeaponState.CurrentRifleType != RiflesEnum.M110SASS && num1)
            {
                Weapon weapon8 = new Weapon
                {
                    Rifle = RiflesEnum.M110SASS,
                    Text = WeaponPanelScript.GetName(RiflesEnum.M110SASS),
                    Image = GetRifleTexture(RiflesEnum.M110SASS)
                };
                Weapons.Add(weapon8);
            }
            else if (WeaponState.CurrentRifleType == RiflesEnum.M110SASS && !num1)
            {
                WeaponState.CurrentRifleType = RiflesEnum.VSK94;
                flag = true;
            }

            num1 = GetGlobalVariableAsInt(RiflesEnum.SVD.ToString()) == 1 || WeaponState.HappyDevice;
            if (WeaponState.CurrentRifleType != RiflesEnum.SVD && num1)
            {
                Weapon weapon9 = new Weapon
                {
                    Rifle = RiflesEnum.SVD,
                    Text = WeaponPanelScript.GetName(RiflesEnum.SVD),
                    Image = GetRifleTexture(RiflesEnum.SVD)
                };
                Weapons.Add(weapon9);
            }
            else if (WeaponState.CurrentRifleType == RiflesEnum.SVD && !num1)
            {
                WeaponState.CurrentRifleType = RiflesEnum.VSK94;
                flag = true;
            }

            num1 = GetGlobalVariableAsInt(RiflesEnum.VSSK.ToString()) == 1 || WeaponState.HappyDevice;
            if (WeaponState.CurrentRifleType != RiflesEnum.VSSK && num1)
            {
                Weapon weapon10 = new Weapon
                {
                    Rifle = RiflesEnum.VSSK,
                    Text = WeaponPanelScript.GetName(RiflesEnum.VSSK),
                    Image = GetRifleTexture(RiflesEnum.VSSK)
                };
                Weapons.Add(weapon10);
            }
            else if (WeaponState.CurrentRifleType == RiflesEnum.VSSK && !num1)
            {
                WeaponState.CurrentRifleType = RiflesEnum.VSK94;
                flag = true;
            }

            num1 = GetGlobalVariableAsInt(RiflesEnum.SVU.ToString()) == 1 || WeaponState.HappyDevice;
            if (WeaponState.CurrentRifleType != RiflesEnum.SVU && num1)
            {
                Weapon weapon11 = new Weapon
                {
                    Rifle = RiflesEnum.SVU,
                    Text = WeaponPanelScript.GetName(RiflesEnum.SVU),
                    Image = GetRifleTexture(RiflesEnum.SVU)
                };
                Weapons.Add(weapon11);
            }
            else if (WeaponState.CurrentRifleType == RiflesEnum.SVU && !num1)
            {
                WeaponState.CurrentRifleType = RiflesEnum.VSK94;
                flag = true;
            }

            num1 = GetGlobalVariableAsInt(RiflesEnum.SV98.ToString()) == 1 || WeaponState.HappyDevice;
            if (WeaponState.CurrentRifleType != RiflesEnum.SV98 && num1)
            {
                Weapon weapon12 = new Weapon
                {
                    Rifle = RiflesEnum.SV98,
                    Text = WeaponPanelScript.GetName(RiflesEnum.SV98),
                    Image = GetRifleTexture(RiflesEnum.SV98)
                };
                Weapons.Add(weapon12);
            }
            else if (WeaponState.CurrentRifleType == RiflesEnum.SV98 && !num1)
            {
                WeaponState.CurrentRifleType = RiflesEnum.VSK94;
                flag = true;
            }

            num1 = GetGlobalVariableAsInt(RiflesEnum.SV98338.ToString()) == 1 || WeaponState.HappyDevice;
            if (WeaponState.CurrentRifleType != RiflesEnum.SV98338 && num1)
            {
                Weapon weapon13 = new Weapon
                {
                    Rifle = RiflesEnum.SV98338,
                    Text = WeaponPanelScript.GetName(RiflesEnum.SV98338),
                    Image = GetRifleTexture(RiflesEnum.SV98338)
                };
                Weapons.Add(weapon13);
            }
            else if (WeaponState.CurrentRifleType == RiflesEnum.SV98338 && !num1)
            {
                WeaponState.CurrentRifleType = RiflesEnum.VSK94;
                flag = true;
            }

            num1 = GetGlobalVariableAsInt(RiflesEnum.ORSIS308.ToString()) == 1 || WeaponState.HappyDevice;
            if (WeaponState.CurrentRifleType != RiflesEnum.ORSIS308 && num1)
            {
                Weapon weapon14 = new Weapon
                {
                    Rifle = RiflesEnum.ORSIS308,
                    Text = WeaponPanelScript.GetName(RiflesEnum.ORSIS308),
                    Image = GetRifleTexture(RiflesEnum.ORSIS308)
                };
                Weapons.Add(weapon14);
            }
            else if (WeaponState.CurrentRifleType == RiflesEnum.ORSIS308 && !num1)
            {
                WeaponState.CurrentRifleType = RiflesEnum.VSK94;
                flag = true;
            }

            num1 = GetGlobalVariableAsInt(RiflesEnum.ORSIS300.ToString()) == 1 || WeaponState.HappyDevice;
            if (WeaponState.CurrentRifleType != RiflesEnum.ORSIS300 && num1)
            {
                Weapon weapon15 = new Weapon
                {
                    Rifle = RiflesEnum.ORSIS300,
                    Text = WeaponPanelScript.GetName(RiflesEnum.ORSIS300),
                    Image = GetRifleTexture(RiflesEnum.ORSIS300)
                };
                Weapons.Add(weapon15);
            }
            else if (WeaponState.CurrentRifleType == RiflesEnum.ORSIS300 && !num1)
            {
                WeaponState.CurrentRifleType = RiflesEnum.VSK94;
                flag = true;
            }

            num1 = GetPurschesAndUpdateInStore(PurchasesName.m40a5_rifle.ToString()) ||
                   GetGlobalVariableAsInt(PurchasesName.m40a5_rifle.ToString()) == 1 || WeaponState.HappyDevice;
            if (WeaponState.CurrentRifleType != RiflesEnum.M40A5 && num1)
            {
                Weapon weapon16 = new Weapon
                {
                    Rifle = RiflesEnum.M40A5,
                    Text = WeaponPanelScript.GetName(RiflesEnum.M40A5),
                    Image = GetRifleTexture(RiflesEnum.M40A5)
                };
                Weapons.Add(weapon16);
            }
            else if (WeaponState.CurrentRifleType == RiflesEnum.M40A5 && !num1)
            {
                WeaponState.CurrentRifleType = RiflesEnum.VSK94;
                flag = true;
            }

            num1 = GetGlobalVariableAsInt(RiflesEnum.ORSIS338.ToString()) == 1 || WeaponState.HappyDevice;
            if (WeaponState.CurrentRifleType != RiflesEnum.ORSIS338 && num1)
            {
                Weapon weapon17 = new Weapon
                {
                    Rifle = RiflesEnum.ORSIS338,
                    Text = WeaponPanelScript.GetName(RiflesEnum.ORSIS338),
                    Image = GetRifleTexture(RiflesEnum.ORSIS338)
                };
                Weapons.Add(weapon17);
            }
            else if (WeaponState.CurrentRifleType == RiflesEnum.ORSIS338 && !num1)
            {
                WeaponState.CurrentRifleType = RiflesEnum.VSK94;
                flag = true;
            }

            num1 = GetPurschesAndUpdateInStore(PurchasesName.awm_rifle.ToString()) ||
                   GetGlobalVariableAsInt(PurchasesName.awm_rifle.ToString()) == 1 || WeaponState.HappyDevice;
            if (WeaponState.CurrentRifleType != RiflesEnum.AWM && num1)
            {
                Weapon weapon18 = new Weapon
                {
                    Rifle = RiflesEnum.AWM,
                    Text = WeaponPanelScript.GetName(RiflesEnum.AWM),
                    Image = GetRifleTexture(RiflesEnum.AWM)
                };
                Weapons.Add(weapon18);
            }
            else if (WeaponState.CurrentRifleType == RiflesEnum.AWM && !num1)
            {
                WeaponState.CurrentRifleType = RiflesEnum.VSK94;
                flag = true;
            }
        }

        // Saves only when a fallback replaced an unowned item. That default was listed above as an
        // alternative, so it leaves the list now that it is the equipped one.
        if (flag)
        {
            // In rifle mode this removes the entry equal to the new rifle. In equipment mode it
            // removes entries whose binoculars or weather type is not None and equals the equipped
            // one, so two fallbacks in one call are both handled.
            Weapons.RemoveAll(w => IsAmo
                ? w.Binocularis != BinocularisEnum.None && w.Binocularis == WeaponState.CurrentBinocularisType ||
                  w.Meteo != MeteoEnum.None && w.Meteo == WeaponState.CurrentMeteoType
                : w.Rifle == WeaponState.CurrentRifleType);
            PlayerAmmunitionPrefs playerAmmunitionPrefs = new PlayerAmmunitionPrefs();
            // The save writes all three equipped types, including any None-to-VSK94 change made
            // earlier in the same call.
            playerAmmunitionPrefs.Save();
        }

        // Marks the first two entries as the starting pair. With one entry the second slot stays
        // empty, and with none UpdatePanels clears both slots.
        if (Weapons.Count >= 1)
        {
            Weapons[0].CurrentPosition = Position.First;
        }

        if (Weapons.Count >= 2)
        {
            Weapons[1].CurrentPosition = Position.Second;
        }

        UpdatePanels();
    }


    /// <summary>
    /// The argument is not used, so every binoculars type gets the same sprite.
    /// </summary>
    public static Sprite GetBinocularisTexture(BinocularisEnum binocularis)
    {
        return Resources.Load<Sprite>("Textures/Binoculars");
    }


    /// <summary>
    /// The argument is not used, so every weather type gets the same sprite.
    /// </summary>
    public static Sprite GetMeteoTexture(MeteoEnum meteo)
    {
        return Resources.Load<Sprite>("Textures/Meteo");
    }


    /// <summary>
    /// Some rifles share a sprite: SV98 and SV98338 both load sv98, and ORSIS338, ORSIS308
    /// and ORSIS300 all load T5000. Paths are relative to a Resources folder, and Resources.Load
    /// returns null when the asset is missing.
    /// </summary>
    public static Sprite GetRifleTexture(RiflesEnum rifle)
    {
        switch (rifle)
        {
            case RiflesEnum.VSS:
            {
                return Resources.Load<Sprite>("Textures/vss");
            }
            case RiflesEnum.VSK94:
            {
                return Resources.Load<Sprite>("Textures/vsk94");
            }
            case RiflesEnum.VSSK:
            {
                return Resources.Load<Sprite>("Textures/vssk");
            }
            case RiflesEnum.SVD:
            {
                return Resources.Load<Sprite>("Textures/svd");
            }
            case RiflesEnum.SVU:
            {
                return Resources.Load<Sprite>("Textures/SVU");
            }
            case RiflesEnum.SV98:
            {
                return Resources.Load<Sprite>("Textures/sv98");
            }
            case RiflesEnum.M110SASS:
            {
                return Resources.Load<Sprite>("Textures/M110SASS");
            }
            case RiflesEnum.SV98338:
            {
                return Resources.Load<Sprite>("Textures/sv98");
            }
            case RiflesEnum.AWM:
            {
                return Resources.Load<Sprite>("Textures/AWM");
            }
            case RiflesEnum.ORSIS338:
            case RiflesEnum.ORSIS308:
            case RiflesEnum.ORSIS300:
            {
                return Resources.Load<Sprite>("Textures/T5000");
            }
            case RiflesEnum.M40A5:
            {
                return Resources.Load<Sprite>("Textures/m40a5");
            }
        }

        // Any other value, including None, gives null.
        return null;
    }
}
