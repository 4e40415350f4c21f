/*
 * Fills a Unity UI panel with the player's current binoculars, weather station or rifle, picked by
 * the serialized window type. Start calls Reload once. Reload sets the icon and name from
 * WeaponState, then always calls ReloadText to fill the detail fields. For the rifle window, Start
 * may also show a one-time low-memory warning on weak devices, turn off two graphics settings, and
 * save that it was shown.
 */
using UnityEngine;
using UnityEngine.UI;
using Color = UnityEngine.Color;
using Image = UnityEngine.UI.Image;

public class CurrentRifle : PreferenceHelper
{
    /// <summary>
    /// Picks which equipment slot this panel shows; Reload and ReloadText switch on it and leave
    /// the other slots' fields untouched.
    /// </summary>
    public enum TypeWindow
    {
        Binoculars,
        Meteo,
        Rifle,

    }


    /// <summary>
    /// Main caption and icon that Reload fills through the Text and Image properties.
    /// </summary>
    [SerializeField]
    private Text _text1;
    [SerializeField]
    private Image _image1;
    [SerializeField]
    private TypeWindow _currentWindow;
    /// <summary>
    /// TextRifle1 to TextRifle8 are the rifle window's row labels; ReloadText sets them only on its
    /// first call.
    /// </summary>
    [SerializeField]
    public Text TextRifle1;
    [SerializeField]
    public Text TextRifle2;
    [SerializeField]
    public Text TextRifle3;
    [SerializeField]
    public Text TextRifle4;
    [SerializeField]
    public Text TextRifle5;
    [SerializeField]
    public Text TextRifle6;
    [SerializeField]
    public Text TextRifle7;
    [SerializeField]
    public Text TextRifle8;

    /// <summary>
    /// TextRifle9 and TextRifle10 are the header labels of the binoculars and weather-station
    /// windows.
    /// </summary>
    [SerializeField]
    public Text TextRifle9;
    [SerializeField]
    public Text TextRifle10;
    /// <summary>
    /// TextRifle11 to TextRifle101 hold values next to the labels, written on every ReloadText
    /// call, or "-" when there is no item.
    /// </summary>
    [SerializeField]
    public Text TextRifle11;
    [SerializeField]
    public Text TextRifle21;
    [SerializeField]
    public Text TextRifle31;
    [SerializeField]
    public Text TextRifle41;
    [SerializeField]
    public Text TextRifle51;
    [SerializeField]
    public Text TextRifle61;
    [SerializeField]
    public Text TextRifle71;
    [SerializeField]
    public Text TextRifle81;
    [SerializeField]
    public Text TextRifle91;
    [SerializeField]
    public Text TextRifle101;

    /// <summary>
    /// Shown only when ReloadText could build a rifle object for the current rifle type.
    /// </summary>
    [SerializeField]
    public GameObject CarctridgeButton;

    public TypeWindow CurrentWindow { get { return _currentWindow; } set {_currentWindow = value;} }

    /// <summary>
    /// Static, so it is shared by every instance for the whole run; once set, no other panel
    /// repeats the low-memory check.
    /// </summary>
    private static bool _initLowMemoryMessage;

    /// <summary>
    /// True until the first ReloadText call ends; while true, the localized labels are written.
    /// </summary>
    private bool _isInit = true;

    public Text Text { get { return _text1; } set { _text1 = value; } }
    public Image Image { get { return _image1; } set { _image1 = value; } }

    /// <summary>
    /// Cached on the first rifle-window Reload so the scene search runs only once.
    /// </summary>
    private ButtonScript _buttonScript;
    private Button _buttonTap;
    private Image _unavailableSprite;

    /// <summary>
    /// Reload runs first, so the panel is filled before any warning window is created.
    /// </summary>
    private void Start()
    {
        Reload();

        // The warning runs only from a rifle window and only if no panel has already shown it
        // during this run.
        if (!_initLowMemoryMessage && CurrentWindow == TypeWindow.Rifle)
        {
            if (MemoryHelper.IsLowMemoryDevice())
            {
                SpecificVariablesPrefs specificVariablesPrefs = new SpecificVariablesPrefs();
                specificVariablesPrefs.Get();

                // The saved flag stops the warning on later launches; the static flag stops it
                // within the current run.
                if (!GameSettings.IsLowMemoryMessageWasShown)
                {
                    GameSettingsPrefs gameSettingsPrefs = new GameSettingsPrefs();
                    // Stored settings are loaded before the two flags change and saved after, so
                    // the change persists.
                    gameSettingsPrefs.Load();

                    GameSettings.IsDrawInstansing = false;
                    GameSettings.IsEnableScopeDisplay = false;

                    gameSettingsPrefs.Save();


                    // The shown flag is set and saved before ShowLowMemory, so it is recorded even
                    // if the message prefab fails to load.
                    GameSettings.IsLowMemoryMessageWasShown = true;
                    specificVariablesPrefs.Save(GameSettings.IsLowMemoryMessageWasShown.ToString());

                    ShowLowMemory();

                    _initLowMemoryMessage = true;
                }//if
            }//if
        }//if
    }


    /// <summary>
    /// Creates the message window from the "Messages/MessageInfo" resource; if that resource cannot
    /// be loaded as a GameObject, nothing is shown.
    /// </summary>
    private void ShowLowMemory()
    {
        GameObject messageObject = Resources.Load("Messages/MessageInfo") as GameObject;
        if (messageObject != null)
        {
            MessageWND message = Instantiate(messageObject).GetComponent<MessageWND>();
            message.Capiton.text = LocalizationManager.Instance.LocalizationCollection.String25;

            string text = "";
            // The body text comes from inline strings rather than the localization collection: the
            // Russian text for the Russian collection, English for any other.
            if (LocalizationManager.Instance.LocalizationCollection is RuLocalization)
            {
                text = "Оперативной памяти в устройстве недостаточно для оптимальной работы игры! Для работы игры необходимо не менее одного гигабайта памяти (RAM), которая не задействуется другими приложениями! Если Вы хотите продолжить использовать игру не рекомендуется играть в сетевую игру и аркаду, в настройках повышать качество графики (по умолчанию \"Быстрое\"),  устанавливать флаг \"Рисовать детали\", устанавливать флаг \"Камера прицела\". Некоторые карты и шейдеры не будут работать! Возможны вылеты!";
            }
            else
            {
                text = "RAM in the device is not sufficient for optimal operation of the game. It is recommended for at least one gigabyte of memory. If you want to continue to use the game is not recommended: improve the quality of graphics, set the flag \"Draw the detail\", set the flag \"Skope camera \"";
            }
            message.Content.text = text;
            message.OkButton.text = LocalizationManager.Instance.LocalizationCollection.String18;
            // Assigned an empty action, so pressing OK runs no extra code here.
            message.ActionOk = () => { };
        }//if
    }//ShowLowMemory()


    // Update is called once per frame
    void Update()
    {

    }


    /// <summary>
    /// Fills the detail fields for the current window from WeaponState, then clears _isInit so
    /// later calls refresh only the values.
    /// </summary>
    public void ReloadText()
    {
        switch (CurrentWindow)
        {
            case TypeWindow.Binoculars:
                if (_isInit)
                    TextRifle9.text = LocalizationManager.Instance.LocalizationCollection.String52;//"Бинокль";

                // With no binoculars, the value shows "-" instead of a name.
                if (WeaponState.CurrentBinocularisType != BinocularisEnum.None)
                {
                    TextRifle91.text = WeaponPanelScript.GetBinocularsName(WeaponState.CurrentBinocularisType);
                }
                else
                {
                    TextRifle91.text = "-";
                }
                break;
            case TypeWindow.Meteo:
                if (_isInit)
                    TextRifle10.text = LocalizationManager.Instance.LocalizationCollection.String53;//"Метеостанция";

                if (WeaponState.CurrentMeteoType != MeteoEnum.None)
                    TextRifle101.text = WeaponPanelScript.GetMeteoName(WeaponState.CurrentMeteoType);
                else
                    TextRifle101.text = "-";
                break;
            case TypeWindow.Rifle:

                if (_isInit)
                {
                    TextRifle1.text = LocalizationManager.Instance.LocalizationCollection.String54;//"Винтовка";
                    TextRifle2.text = LocalizationManager.Instance.LocalizationCollection.String55;//"Калибр";
                    TextRifle3.text = LocalizationManager.Instance.LocalizationCollection.String56;//"Дальность";
                    TextRifle4.text = LocalizationManager.Instance.LocalizationCollection.String57;//"Кучность";
                    TextRifle5.text = LocalizationManager.Instance.LocalizationCollection.String58;//"Вес";
                    TextRifle6.text = LocalizationManager.Instance.LocalizationCollection.String59;//"Магазин";
                    TextRifle7.text = LocalizationManager.Instance.LocalizationCollection.String60;//"Боезапас";
                    TextRifle8.text = LocalizationManager.Instance.LocalizationCollection.String66;//"Инфо";
                }

                // A null result means no rifle object could be made for the current type, and
                // every value falls back to "-".
                IConcreteRifle weapon = FirstPersonSniper.InitRifle(WeaponState.CurrentRifleType, true);
                
                if (weapon != null)
                {
                    PlayerPrefsAmmo ammoPlayerPrefs = new PlayerPrefsAmmo();

                    // Cartridge data comes from saved prefs, and the count shown is the one
                    // GetCurrentWeaponCartidges picks out for the current weapon.
                    CartridgeAmmo cartridgeAmmo = ammoPlayerPrefs.Load("СartridgeAmmo");
                    int wepCartrigeCount = ammoPlayerPrefs.GetCurrentWeaponCartidges(cartridgeAmmo);


                    TextRifle11.text = WeaponPanelScript.GetName(WeaponState.CurrentRifleType);
                    TextRifle21.text = weapon.RifleCaliberString;
                    TextRifle31.text = weapon.RifleEffectiveRange;
                    // Two-decimal format, for example an accuracy of 0.5 shows as "0.50 MOA" and a
                    // mass of 4.3 shows as "4.30" followed by the localized unit.
                    TextRifle41.text = weapon.RifleAccuracy.ToString("0.00") + " MOA";
                    TextRifle51.text = weapon.Mass.ToString("0.00") + " " + LocalizationManager.Instance.LocalizationCollection.String62;//кг";
                    // Format "0" prints a whole number with no decimals.
                    TextRifle61.text = weapon.MagazineСapacity.ToString("0");
                    TextRifle71.text = wepCartrigeCount.ToString("0");
                    // This choice uses the device system language, not the active localization
                    // collection, so the two can differ.
                    TextRifle81.text = Application.systemLanguage == SystemLanguage.Russian ? GetWeaponInfoRu(WeaponState.CurrentRifleType) : GetWeaponInfo(WeaponState.CurrentRifleType);

                    // The cartridge button is shown only with a valid rifle and hidden in the null
                    // branch below.
                    CarctridgeButton.SetActive(true);
                }
                else
                {
                    // Every value field gets "-" so no data from an earlier rifle stays on screen.
                    TextRifle11.text = "-";
                    TextRifle21.text = "-";
                    TextRifle31.text = "-";
                    TextRifle41.text = "-";
                    TextRifle51.text = "-";
                    TextRifle61.text = "-";
                    TextRifle71.text = "-";
                    TextRifle81.text = "-";

                    CarctridgeButton.SetActive(false);
                }
                break;
        }//switch
        // Cleared for every window type, so the labels are written at most once per instance.
        _isInit = false;
    }//ReloadText()




    /// <summary>
    /// Returns two lines, the first starting with a vertical arrow and the second with a horizontal
    /// one, in Russian units.
    /// </summary>
    public static string GetWeaponInfoRu(RiflesEnum rifle)
    {
        switch (rifle)
        {
            case RiflesEnum.VSS: return "↑ 25 метров" + "\n" + "← 0.5 тыс.";
            case RiflesEnum.VSK94: return "↑ 25 метров" + "\n" + "← 0.5 тыс.";
            case RiflesEnum.VSSK: return "↑ 0.3 тыс." + "\n" + "← 0.25 тыс";
            case RiflesEnum.SVD: return "↑ 50 метров" + "\n" + "← 0.5 тыс.";
            case RiflesEnum.SVU: return "↓ 50 метров" + "\n" + "← 0.5 тыс.";
            case RiflesEnum.SV98: return "↑ 0.1 тыс." + "\n" + "← 0.1 тыс.";
            case RiflesEnum.M110SASS: return "↑ 1/4 MOA" + "\n" + "← 1/4 MOA";
            case RiflesEnum.SV98338: return "↑ 0.1 тыс." + "\n" + "← 0.1 тыс.";
            case RiflesEnum.ORSIS338: return "↑ 0.1 тыс." + "\n" + "← 0.1 тыс.";
            case RiflesEnum.ORSIS308: return "↑ 0.1 тыс." + "\n" + "← 0.1 тыс.";
            case RiflesEnum.AWM: return "↑ 1/4 MOA" + "\n" + "← 1/4 MOA";
            case RiflesEnum.M40A5: return "↑ 1/4 MOA" + "\n" + "← 1/4 MOA";
            case RiflesEnum.ORSIS300: return "↑ 0.1 тыс." + "\n" + "← 0.1 тыс.";

            // Rifles without a case, None included, get an empty string, so the info field shows
            // blank rather than "-".
            default: return "";
        }
    }//GetWeaponInfoRu()

    /// <summary>
    /// English counterpart of GetWeaponInfoRu with the same rifle cases and two-line layout; it
    /// also returns an empty string for unlisted rifles.
    /// </summary>
    public static string GetWeaponInfo(RiflesEnum rifle)
    {
        switch (rifle)
        {
            case RiflesEnum.VSS: return "↑↓ 25 meters" + "\n" + "←→ 3,44 MOA";
            case RiflesEnum.VSK94: return "↑↓ 25 meters" + "\n" + "←→ 3,44 MOA";
            case RiflesEnum.VSSK: return "↑↓ 1 MOA" + "\n" + "←→ 0.87 MOA";
            case RiflesEnum.SVD: return "↑↓ 50 meters" + "\n" + "←→ 3,44 MOA";
            case RiflesEnum.SVU: return "↑↓ 50 meters" + "\n" + "←→ 3,44 MOAh";
            case RiflesEnum.SV98: return "↑↓ 1/3 MOA" + "\n" + "←→ 1/3 MOA";
            case RiflesEnum.M110SASS: return "↑↓ 1/4 MOA" + "\n" + "←→ 1/4 MOA";
            case RiflesEnum.SV98338: return "↑↓ 1/3 MOA" + "\n" + "←→ 1/3 MOA";
            case RiflesEnum.ORSIS338: return "↑↓ 1/3 MOA" + "\n" + "←→ 1/3 MOA";
            case RiflesEnum.ORSIS308: return "↑↓ 1/3 MOA" + "\n" + "←→ 1/3 MOA";
            case RiflesEnum.AWM: return "↑↓ 1/4 MOA" + "\n" + "←→ 1/4 MOA";
            case RiflesEnum.M40A5: return "↑↓ 1/4 MOA" + "\n" + "←→ 1/4 MOA";
            case RiflesEnum.ORSIS300: return "↑↓ 1/3 MOA" + "\n" + "←→ 1/3 MOA";

            default: return "";
        }
    }//GetWeaponInfo()




    /// <summary>
    /// Sets the caption, icon and tap button for the current window, then refreshes the detail text
    /// through ReloadText.
    /// </summary>
    public void Reload()
    {
        switch (CurrentWindow)
        {
            case TypeWindow.Binoculars:
                // With no item, the sprite, caption and color keep their earlier values; only
                // ReloadText writes "-".
                if (WeaponState.CurrentBinocularisType != BinocularisEnum.None)
                {
                    Image.sprite = AmmoPanel.GetBinocularisTexture(WeaponState.CurrentBinocularisType);
                    Text.text = WeaponPanelScript.GetBinocularsName(WeaponState.CurrentBinocularisType);
                    Image.color = Color.white;
                }
                break;
            case TypeWindow.Meteo:
                if (WeaponState.CurrentMeteoType != MeteoEnum.None)
                {
                    Image.sprite = AmmoPanel.GetMeteoTexture(WeaponState.CurrentMeteoType);
                    Text.text = WeaponPanelScript.GetMeteoName(WeaponState.CurrentMeteoType);
                    Image.color = Color.white;
                }
                break;
            case TypeWindow.Rifle:

                // With no rifle chosen, the panel falls back to VSK94 and writes that choice
                // into WeaponState, so the rest of the game sees it as selected.
                if (WeaponState.CurrentRifleType == RiflesEnum.None)
                {
                    WeaponState.CurrentRifleType = RiflesEnum.VSK94;
                }

                // The scene must contain an active object named "MainButton" with a ButtonScript
                // on it, or GetComponent runs on a null result.
                if (_buttonScript == null)
                {
                    _buttonScript = GameObject.Find("MainButton").GetComponent<ButtonScript>();
                    if (_buttonTap == null)
                    {
                        _buttonTap = _buttonScript.GetComponent<Button>();
                    }

                    // Uses the first child Image named "Unavailable"; if there is none, the field
                    // stays null and the later enable calls are skipped.
                    if (_unavailableSprite == null)
                    {
                        Image[] images = _buttonScript.GetComponentsInChildren<Image>();
                        for (int i = 0; i < images.Length; i++)
                        {
                            if (images[i].name == "Unavailable")
                            {
                                _unavailableSprite = images[i];
                                break;
                            }//if
                        }//for
                    }//if
                }//if


                // The icon is tinted white when an item is shown.
                if (WeaponState.CurrentRifleType != RiflesEnum.None)
                {

                    Image.sprite = AmmoPanel.GetRifleTexture(WeaponState.CurrentRifleType);

                    Text.text = WeaponPanelScript.GetName(WeaponState.CurrentRifleType);
                    Image.color = Color.white;

                    // Enables tapping the main button and hides the unavailable overlay; the else
                    // branch does the reverse.
                    _buttonTap.enabled = true;
                    if (_unavailableSprite != null)
                    {
                        _unavailableSprite.enabled = false;
                    }
                }
                else
                {
                    _buttonTap.enabled = false;
                    if (_unavailableSprite != null)
                    {
                        _unavailableSprite.enabled = true;
                    }
                }

                break;
        }//switch

        // Always runs last, so the detail text matches the state Reload has just applied,
        // including the VSK94 fallback.
        ReloadText();
    }//Reload()
}
