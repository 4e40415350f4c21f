using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Two-slot scrolling panel that lists what the player owns, minus what is equipped. With IsAmo set
/// it lists binoculars and weather kits; otherwise it lists rifles. Weapons holds the whole list.
/// The entries marked First and Second are the ones shown, and they are kept at adjacent indexes
/// with First above Second.
/// </summary>
public class AmmoPanel : PurchaseHelper
{
    /// <summary>
    /// Chooses the list: true for binoculars and weather kits, false for rifles. When true, Escape
    /// also does not open the quit prompt.
    /// </summary>
    [SerializeField]
    private bool _isAmo;

    [SerializeField]
    private Text _text1;

    [SerializeField]
    private Text _text2;

    [SerializeField]
    private Image _image1;

    [SerializeField]
    private Image _image2;

    [SerializeField]
    private PanMove _panMove1;

    [SerializeField]
    private PanMove _panMove2;

    private Rect _messMenuRect;

    private bool _isMessWind;

    /// <summary>
    /// Static, so it outlives scene loads. The saved loadout is read into WeaponState only once per
    /// run, and later panels never overwrite in-memory choices with the stored copy.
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


    public List<Weapon> Weapons = new List<Weapon>();


    // Methods
    static AmmoPanel()
    {
    }

    protected override void Awake()
    {
        base.Awake();
        // Runs in Awake, before Start calls Reload, so the list is built against the saved loadout
        // rather than the WeaponState defaults.
        if (!_isInit)
        {
            PlayerAmmunitionPrefs playerAmmunitionPrefs = new PlayerAmmunitionPrefs();
            playerAmmunitionPrefs.Load();
            _isInit = true;
        }
    }

    private void Start()
    {
        SceneHelper.LevelStarted();
        Reload();
    }


    /// <summary>
    /// Scrolls the window one entry toward the start. Example: First at 2 and Second at 3 become
    /// First at 1 and Second at 2, and entry 3 drops to None. Does nothing when First is already at
    /// index 0 or no entry is Second, so a one-item list never moves.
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
            // Relies on First and Second being adjacent; the entry just before First becomes the
            // new First.
            int num = i - 1;
            if (num < 0)
            {
                break;
            }

            Weapon weapon1 = null;
            for (int j = 0; j < Weapons.Count; j++)
            {
                Weapon p1 = Weapons[j];
                if (p1.CurrentPosition != Position.Second)
                {
                    continue;
                }

                weapon1 = p1;
                if (weapon1 != null)
                {
                    weapon1.CurrentPosition = Position.None;
                }

                weapon.CurrentPosition = Position.Second;
                Weapons[num].CurrentPosition = Position.First;
                UpdatePanels();
                return;
            }

            return;
        }
    }

    /// <summary>
    /// Scrolls one entry toward the end, mirroring UP. Example: First at 1 and Second at 2 become
    /// First at 2 and Second at 3, and entry 1 drops to None. Does nothing when Second is the last
    /// entry or no entry is Second.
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
            // The entry just after Second becomes the new Second.
            int num = i + 1;
            if (num > Weapons.Count - 1)
            {
                break;
            }

            Weapon weapon1 = null;
            for (int j = 0; j < Weapons.Count; j++)
            {
                Weapon p1 = Weapons[j];
                if (p1.CurrentPosition != Position.First)
                {
                    continue;
                }

                weapon1 = p1;
                if (weapon1 != null)
                {
                    weapon1.CurrentPosition = Position.None;
                }

                weapon.CurrentPosition = Position.First;
                Weapons[num].CurrentPosition = Position.Second;
                UpdatePanels();
                return;
            }

            return;
        }
    }


    /// <summary>
    /// Takes the first entry marked First and the first marked Second. Either is null when nothing
    /// holds that slot, as with an empty or one-item list.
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
        foreach (Weapon weapon1 in Weapons)
        {
            if (weapon1.CurrentPosition != Position.Second)
            {
                continue;
            }

            next = weapon1;
            break;
        }

        UpdatePanels(first, next);
    }

    /// <summary>
    /// Both slots are reset before being filled, so a slot with no entry shows no text, holds no
    /// weapon and draws nothing.
    /// </summary>
    private void UpdatePanels(Weapon first, Weapon next)
    {
        PanMove1.CurrentWeapon = null;
        PanMove2.CurrentWeapon = null;
        Text1.text = "";
        Text2.text = "";
        Image1.sprite = null;
        // Alpha zero hides the Image; a Unity UI Image with no sprite would otherwise still draw a
        // solid rectangle in its colour.
        Image1.color = new Color(0f, 0f, 0f, 0f);
        Image2.sprite = null;
        Image2.color = new Color(0f, 0f, 0f, 0f);
        if (first != null)
        {
            PanMove1.CurrentWeapon = first;
            Text1.text = first.Text;
            Image1.sprite = first.Image;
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
        // Only the rifle panel (IsAmo false) turns Escape into the quit prompt.
        if (!IsAmo && Input.GetKeyDown(KeyCode.Escape))
        {
            MessageWindow();
        }
    }

    /// <summary>
    /// Yes quits the application and cancel only closes the prompt. The last callback instantiates
    /// the object handed to it.
    /// </summary>
    private void MessageWindow()
    {
        SniperWindwosMessage.ShowYesCancel(LocalizationManager.Instance.LocalizationCollection.String3,
            LocalizationManager.Instance.LocalizationCollection.String2, () => { Application.Quit(); }, () => { },
            (obj) => Instantiate(obj));
    }


    /// <summary>
    /// Rebuilds Weapons from new entries, so no old slot markers carry over. An item counts as
    /// owned when the store purchase check passes, its global variable is 1, or
    /// WeaponState.HappyDevice is set. The equipped item is skipped. If it is no longer owned, the
    /// equipped type falls back to Binoculars, Standard or KarabinVSK94 and the loadout is saved.
    /// The order of the Add calls is the scroll order.
    /// </summary>
    public override void Reload()
    {
        Weapons.Clear();
        // Set whenever an equipped item is replaced by its default, so the fallback is saved at
        // the end.
        bool flag = false;
        if (IsAmo)
        {
            // Binoculars and Standard weather have no ownership check; they are listed whenever
            // something else is equipped.
            if (WeaponState.CurrentBinocularisType != BinocularisEnum.Binoculars)
            {
                Weapon weapon = new Weapon
                {
                    Binocularis = BinocularisEnum.Binoculars,
                    Text = WeaponPanelScript.GetBinocularsName(BinocularisEnum.Binoculars),
                    Image = GetBinocularisTexture(BinocularisEnum.Binoculars)
                };
                Weapons.Add(weapon);
            }

            // The store check runs on every Reload; because || short-circuits, the global variable
            // and HappyDevice are only read when it returns false.
            bool flag1 = GetPurschesAndUpdateInStore(PurchasesName.Camera.ToString()) ||
                         GetGlobalVariableAsInt(PurchasesName.Camera.ToString()) == 1 || WeaponState.HappyDevice;
            if (WeaponState.CurrentBinocularisType != BinocularisEnum.Camera && flag1)
            {
                Weapon weapon1 = new Weapon
                {
                    Binocularis = BinocularisEnum.Camera,
                    Text = WeaponPanelScript.GetBinocularsName(BinocularisEnum.Camera),
                    Image = GetBinocularisTexture(BinocularisEnum.Camera)
                };
                Weapons.Add(weapon1);
            }
            else if (WeaponState.CurrentBinocularisType == BinocularisEnum.Camera && !flag1)
            {
                // Equipped but no longer owned, so fall back to the default binoculars.
                WeaponState.CurrentBinocularisType = BinocularisEnum.Binoculars;
                flag = true;
            }

            flag1 = GetPurschesAndUpdateInStore(PurchasesName.UvPrecisionBinocular.ToString()) ||
                    GetGlobalVariableAsInt(PurchasesName.UvPrecisionBinocular.ToString()) == 1 ||
                    WeaponState.HappyDevice;
            if (WeaponState.CurrentBinocularisType != BinocularisEnum.Laser && flag1)
            {
                Weapon weapon2 = new Weapon
                {
                    Binocularis = BinocularisEnum.Laser,
                    Text = WeaponPanelScript.GetBinocularsName(BinocularisEnum.Laser),
                    Image = GetBinocularisTexture(BinocularisEnum.Laser)
                };
                Weapons.Add(weapon2);
            }
            else if (WeaponState.CurrentBinocularisType == BinocularisEnum.Laser && !flag1)
            {
                WeaponState.CurrentBinocularisType = BinocularisEnum.Binoculars;
                flag = true;
            }

            if (WeaponState.CurrentMeteoType != MeteoEnum.Standard)
            {
                Weapon weapon3 = new Weapon
                {
                    Meteo = MeteoEnum.Standard,
                    Text = WeaponPanelScript.GetMeteoName(MeteoEnum.Standard),
                    Image = GetMeteoTexture(MeteoEnum.Standard)
                };
                Weapons.Add(weapon3);
            }

            bool flag2 = GetPurschesAndUpdateInStore(PurchasesName.Rain.ToString()) ||
                         GetGlobalVariableAsInt(PurchasesName.Rain.ToString()) == 1 || WeaponState.HappyDevice;
            if (WeaponState.CurrentMeteoType != MeteoEnum.Rain && flag2)
            {
                Weapon weapon4 = new Weapon
                {
                    Meteo = MeteoEnum.Rain,
                    Text = WeaponPanelScript.GetMeteoName(MeteoEnum.Rain),
                    Image = GetMeteoTexture(MeteoEnum.Rain)
                };
                Weapons.Add(weapon4);
            }
            else if (WeaponState.CurrentMeteoType == MeteoEnum.Rain && !flag2)
            {
                WeaponState.CurrentMeteoType = MeteoEnum.Standard;
                flag = true;
            }

            flag2 = GetPurschesAndUpdateInStore(PurchasesName.Wind.ToString()) ||
                    GetGlobalVariableAsInt(PurchasesName.Wind.ToString()) == 1 || WeaponState.HappyDevice;
            if (WeaponState.CurrentMeteoType != MeteoEnum.Wind && flag2)
            {
                Weapon weapon5 = new Weapon
                {
                    Meteo = MeteoEnum.Wind,
                    Text = WeaponPanelScript.GetMeteoName(MeteoEnum.Wind),
                    Image = GetMeteoTexture(MeteoEnum.Wind)
                };
                Weapons.Add(weapon5);
            }
            else if (WeaponState.CurrentMeteoType == MeteoEnum.Wind && !flag2)
            {
                WeaponState.CurrentMeteoType = MeteoEnum.Standard;
                flag = true;
            }
        }
        else
        {
            // KarabinVSK94 is always owned because its variable is forced to 1 here, which keeps
            // it a valid fallback for every rifle branch below.
            if (GetGlobalVariableAsInt(RiflesEnum.KarabinVSK94.ToString()) != 1)
            {
                SaveGlobalVariableInt(RiflesEnum.KarabinVSK94.ToString(), 1);
            }

            bool num = GetGlobalVariableAsInt(RiflesEnum.KarabinVSK94.ToString()) == 1;
            // An Uninitialized rifle becomes KarabinVSK94 and is therefore left out of the list as
            // the equipped one. This change alone does not set flag, so it is not saved by this
            // call.
            if (WeaponState.CurrentRifleType == RiflesEnum.Uninitialized)
            {
                WeaponState.CurrentRifleType = RiflesEnum.KarabinVSK94;
            }

            if (WeaponState.CurrentRifleType != RiflesEnum.KarabinVSK94 && num)
            {
                Weapon weapon6 = new Weapon
                {
                    Rifle = RiflesEnum.KarabinVSK94,
                    Text = WeaponPanelScript.GetName(RiflesEnum.KarabinVSK94),
                    Image = GetRifleTexture(RiflesEnum.KarabinVSK94)
                };
                Weapons.Add(weapon6);
            }

            // Most rifles count as owned only through their global variable or HappyDevice.
            // KarabinVintorez, M40A5 and AWM also accept a store purchase.
            bool num1 = GetGlobalVariableAsInt(RiflesEnum.KarabinVSS.ToString()) == 1 || WeaponState.HappyDevice;
            if (WeaponState.CurrentRifleType != RiflesEnum.KarabinVSS && num1)
            {
                Weapon weapon7 = new Weapon
                {
                    Rifle = RiflesEnum.KarabinVSS,
                    Text = WeaponPanelScript.GetName(RiflesEnum.KarabinVSS),
                    Image = GetRifleTexture(RiflesEnum.KarabinVSS)
                };
                Weapons.Add(weapon7);
            }
            else if (WeaponState.CurrentRifleType == RiflesEnum.KarabinVSS && !num1)
            {
                WeaponState.CurrentRifleType = RiflesEnum.KarabinVSK94;
                flag = true;
            }

            num1 = GetPurschesAndUpdateInStore(PurchasesName.KarabinVintorez.ToString()) ||
                   GetGlobalVariableAsInt(PurchasesName.KarabinVintorez.ToString()) == 1 || WeaponState.HappyDevice;
            if (WeaponState.CurrentRifleType != RiflesEnum.KarabinVintorez && num1)
            {
                Weapon weapon8 = new Weapon
                {
                    Rifle = RiflesEnum.KarabinVintorez,
                    Text = WeaponPanelScript.GetName(RiflesEnum.KarabinVintorez),
                    Image = GetRifleTexture(RiflesEnum.KarabinVintorez)
                };
                Weapons.Add(weapon8);
            }
            else if (WeaponState.CurrentRifleType == RiflesEnum.KarabinVintorez && !num1)
            {
                WeaponState.CurrentRifleType = RiflesEnum.KarabinVSK94;
                flag = true;
            }

            num1 = GetGlobalVariableAsInt(RiflesEnum.KarabinSVD.ToString()) == 1 || WeaponState.HappyDevice;
            if (WeaponState.CurrentRifleType != RiflesEnum.KarabinSVD && num1)
            {
                Weapon weapon9 = new Weapon
                {
                    Rifle = RiflesEnum.KarabinSVD,
                    Text = WeaponPanelScript.GetName(RiflesEnum.KarabinSVD),
                    Image = GetRifleTexture(RiflesEnum.KarabinSVD)
                };
                Weapons.Add(weapon9);
            }
            else if (WeaponState.CurrentRifleType == RiflesEnum.KarabinSVD && !num1)
            {
                WeaponState.CurrentRifleType = RiflesEnum.KarabinVSK94;
                flag = true;
            }

            num1 = GetGlobalVariableAsInt(RiflesEnum.KarabinVSSK.ToString()) == 1 || WeaponState.HappyDevice;
            if (WeaponState.CurrentRifleType != RiflesEnum.KarabinVSSK && num1)
            {
                Weapon weapon10 = new Weapon
                {
                    Rifle = RiflesEnum.KarabinVSSK,
                    Text = WeaponPanelScript.GetName(RiflesEnum.KarabinVSSK),
                    Image = GetRifleTexture(RiflesEnum.KarabinVSSK)
                };
                Weapons.Add(weapon10);
            }
            else if (WeaponState.CurrentRifleType == RiflesEnum.KarabinVSSK && !num1)
            {
                WeaponState.CurrentRifleType = RiflesEnum.KarabinVSK94;
                flag = true;
            }

            num1 = GetGlobalVariableAsInt(RiflesEnum.KarabinSVU.ToString()) == 1 || WeaponState.HappyDevice;
            if (WeaponState.CurrentRifleType != RiflesEnum.KarabinSVU && num1)
            {
                Weapon weapon11 = new Weapon
                {
                    Rifle = RiflesEnum.KarabinSVU,
                    Text = WeaponPanelScript.GetName(RiflesEnum.KarabinSVU),
                    Image = GetRifleTexture(RiflesEnum.KarabinSVU)
                };
                Weapons.Add(weapon11);
            }
            else if (WeaponState.CurrentRifleType == RiflesEnum.KarabinSVU && !num1)
            {
                WeaponState.CurrentRifleType = RiflesEnum.KarabinVSK94;
                flag = true;
            }

            num1 = GetGlobalVariableAsInt(RiflesEnum.KarabinSVK.ToString()) == 1 || WeaponState.HappyDevice;
            if (WeaponState.CurrentRifleType != RiflesEnum.KarabinSVK && num1)
            {
                Weapon weapon12 = new Weapon
                {
                    Rifle = RiflesEnum.KarabinSVK,
                    Text = WeaponPanelScript.GetName(RiflesEnum.KarabinSVK),
                    Image = GetRifleTexture(RiflesEnum.KarabinSVK)
                };
                Weapons.Add(weapon12);
            }
            else if (WeaponState.CurrentRifleType == RiflesEnum.KarabinSVK && !num1)
            {
                WeaponState.CurrentRifleType = RiflesEnum.KarabinVSK94;
                flag = true;
            }

            num1 = GetGlobalVariableAsInt(RiflesEnum.KarabinSR25.ToString()) == 1 || WeaponState.HappyDevice;
            if (WeaponState.CurrentRifleType != RiflesEnum.KarabinSR25 && num1)
            {
                Weapon weapon13 = new Weapon
                {
                    Rifle = RiflesEnum.KarabinSR25,
                    Text = WeaponPanelScript.GetName(RiflesEnum.KarabinSR25),
                    Image = GetRifleTexture(RiflesEnum.KarabinSR25)
                };
                Weapons.Add(weapon13);
            }
            else if (WeaponState.CurrentRifleType == RiflesEnum.KarabinSR25 && !num1)
            {
                WeaponState.CurrentRifleType = RiflesEnum.KarabinVSK94;
                flag = true;
            }

            num1 = GetGlobalVariableAsInt(RiflesEnum.T5000.ToString()) == 1 || WeaponState.HappyDevice;
            if (WeaponState.CurrentRifleType != RiflesEnum.T5000 && num1)
            {
                Weapon weapon14 = new Weapon
                {
                    Rifle = RiflesEnum.T5000,
                    Text = WeaponPanelScript.GetName(RiflesEnum.T5000),
                    Image = GetRifleTexture(RiflesEnum.T5000)
                };
                Weapons.Add(weapon14);
            }
            else if (WeaponState.CurrentRifleType == RiflesEnum.T5000 && !num1)
            {
                WeaponState.CurrentRifleType = RiflesEnum.KarabinVSK94;
                flag = true;
            }

            num1 = GetGlobalVariableAsInt(RiflesEnum.Crossbow.ToString()) == 1 || WeaponState.HappyDevice;
            if (WeaponState.CurrentRifleType != RiflesEnum.Crossbow && num1)
            {
                Weapon weapon15 = new Weapon
                {
                    Rifle = RiflesEnum.Crossbow,
                    Text = WeaponPanelScript.GetName(RiflesEnum.Crossbow),
                    Image = GetRifleTexture(RiflesEnum.Crossbow)
                };
                Weapons.Add(weapon15);
            }
            else if (WeaponState.CurrentRifleType == RiflesEnum.Crossbow && !num1)
            {
                WeaponState.CurrentRifleType = RiflesEnum.KarabinVSK94;
                flag = true;
            }

            num1 = GetPurschesAndUpdateInStore(PurchasesName.M40A5.ToString()) ||
                   GetGlobalVariableAsInt(PurchasesName.M40A5.ToString()) == 1 || WeaponState.HappyDevice;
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
                WeaponState.CurrentRifleType = RiflesEnum.KarabinVSK94;
                flag = true;
            }

            num1 = GetGlobalVariableAsInt(RiflesEnum.Gatter50.ToString()) == 1 || WeaponState.HappyDevice;
            if (WeaponState.CurrentRifleType != RiflesEnum.Gatter50 && num1)
            {
                Weapon weapon17 = new Weapon
                {
                    Rifle = RiflesEnum.Gatter50,
                    Text = WeaponPanelScript.GetName(RiflesEnum.Gatter50),
                    Image = GetRifleTexture(RiflesEnum.Gatter50)
                };
                Weapons.Add(weapon17);
            }
            else if (WeaponState.CurrentRifleType == RiflesEnum.Gatter50 && !num1)
            {
                WeaponState.CurrentRifleType = RiflesEnum.KarabinVSK94;
                flag = true;
            }

            num1 = GetPurschesAndUpdateInStore(PurchasesName.AWM.ToString()) ||
                   GetGlobalVariableAsInt(PurchasesName.AWM.ToString()) == 1 || WeaponState.HappyDevice;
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
                WeaponState.CurrentRifleType = RiflesEnum.KarabinVSK94;
                flag = true;
            }
        }

        // Saves only when a fallback replaced an unowned item.
        if (flag)
        {
            PlayerAmmunitionPrefs playerAmmunitionPrefs = new PlayerAmmunitionPrefs();
            playerAmmunitionPrefs.Save();
        }

        // Marks the first two entries as the visible slots; the others keep the Position a new
        // Weapon starts with. With one entry only the top slot is filled, and with none both slots
        // are cleared.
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
    /// One sprite serves every binocular type; the argument is not read.
    /// </summary>
    public static Sprite GetBinocularisTexture(BinocularisEnum rifle)
    {
        return Resources.Load<Sprite>("Textures/Binoculars");
    }


    /// <summary>
    /// One sprite serves every weather kit; the argument is not read.
    /// </summary>
    public static Sprite GetMeteoTexture(MeteoEnum rifle)
    {
        return Resources.Load<Sprite>("Textures/Meteo");
    }


    /// <summary>
    /// Some rifles share a sprite: KarabinSVK and KarabinSR25 both load sv98, and Gatter50, T5000
    /// and Crossbow all load T5000. Paths are relative to a Resources folder, and Resources.Load
    /// returns null when the asset is missing.
    /// </summary>
    public static Sprite GetRifleTexture(RiflesEnum rifle)
    {
        switch (rifle)
        {
            case RiflesEnum.KarabinVSS:
            {
                return Resources.Load<Sprite>("Textures/vss");
            }
            case RiflesEnum.KarabinVSK94:
            {
                return Resources.Load<Sprite>("Textures/vsk94");
            }
            case RiflesEnum.KarabinVSSK:
            {
                return Resources.Load<Sprite>("Textures/vssk");
            }
            case RiflesEnum.KarabinSVD:
            {
                return Resources.Load<Sprite>("Textures/svd");
            }
            case RiflesEnum.KarabinSVU:
            {
                return Resources.Load<Sprite>("Textures/SVU");
            }
            case RiflesEnum.KarabinSVK:
            {
                return Resources.Load<Sprite>("Textures/sv98");
            }
            case RiflesEnum.KarabinVintorez:
            {
                return Resources.Load<Sprite>("Textures/M110SASS");
            }
            case RiflesEnum.KarabinSR25:
            {
                return Resources.Load<Sprite>("Textures/sv98");
            }
            case RiflesEnum.AWM:
            {
                return Resources.Load<Sprite>("Textures/AWM");
            }
            case RiflesEnum.Gatter50:
            case RiflesEnum.T5000:
            case RiflesEnum.Crossbow:
            {
                return Resources.Load<Sprite>("Textures/T5000");
            }
            case RiflesEnum.M40A5:
            {
                return Resources.Load<Sprite>("Textures/m40a5");
            }
        }

        // Any other value, including Uninitialized, gives null.
        return null;
    }
}
