/*
 * Drives one rifle panel of a research tree and offers static lookups of localized names and
 * descriptions. Panel state lives in global integers read and written through PreferenceHelper: a
 * flag under the rifle's name (1 means researched), the experience stored toward the rifle, free
 * experience, and the rifle currently under research. Start and Reload paint the panel from these
 * values. Message spends free experience on the rifle; once stored experience reaches the
 * threshold, the rifle is marked researched and every panel reloads. Static flags shared by all
 * panels allow only one info or research window at a time.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// PreferenceHelper supplies the key names Experience, CurrentResearchWeapon and
/// ExperienceForResearchWeapon, and the methods that read and save global integers.
/// </summary>
public class WeaponPanelScript : PreferenceHelper
{
    /// <summary>
    /// Rifle.ToString() is the key of this rifle's researched flag. Rifle +
    /// ExperienceForResearchWeapon, the enum name joined to that key suffix as a string, is the key
    /// of the experience stored toward it.
    /// </summary>
    public RiflesEnum Rifle
    {
        get { return _rifle; }
        set { _rifle = value; }
    }
    
    /// <summary>Количество опыта для исследования </summary>
    public int ExperienceForResearch
    {
        get { return _experienceForResearch; }
        set { _experienceForResearch = value; }
    }
    /// <summary>
    /// Prerequisite rifle: ReloadUnresearched shows the research button only if this rifle is not
    /// the current research and the flag saved under PreviosRifle's name equals 1.
    /// </summary>
    public RiflesEnum PreviosRifle
    {
        get { return _previosRifle; }
        set { _previosRifle = value; }
    }

    [SerializeField] private RiflesEnum _rifle;
    [SerializeField] private RiflesEnum _previosRifle;
    /// <summary>
    /// Research threshold. With 0, any unresearched panel finishes on its first reload, because
    /// UpdateExperiensCurrentWeapon's test all &gt;= 0 always passes.
    /// </summary>
    [SerializeField]
    private int _experienceForResearch;

    /// <summary>
    /// Static, so every panel shares one value. ClickInfo sets it when an info window opens; in
    /// this class it is cleared only by Update, when some panel's _closeOnWindow countdown ends.
    /// </summary>
    private static bool _isShowWindowsForInfo;

    public static bool IsShowWindowsForInfo
    {
        get { return _isShowWindowsForInfo; }
        set { _isShowWindowsForInfo = value; }
    }

    private static bool _isShowHappendPurchase;

    public static bool IsShowHappendPurchase
    {
        get { return _isShowHappendPurchase; }
        set { _isShowHappendPurchase = value; }
    }

    /// <summary>
    /// Also shared by all panels: true while a research confirmation opened by Message is up. It
    /// blocks ClickInfo and any second Message.
    /// </summary>
    public static bool IsShowWindowsForResearch { get; set; }

    /// <summary>
    /// Lazy caches filled by the Get methods below. Each stays null, and its child search reruns on
    /// every call, until the child is found.
    /// </summary>
    private Text _expTextMesh;
    private Text _buttonTextMesh;
    private Transform _childRendererButton;
    private Image _childRendererBackgound;
    /// <summary>
    /// Seconds left before Update clears IsShowWindowsForInfo; 0 means no countdown. Window
    /// callbacks set 0.1 or 0.2, so at 60 frames per second the flag clears about 6 or 12 frames
    /// later.
    /// </summary>
    private float _closeOnWindow = 0;
    private bool _isResearched = false;
    /// <summary>
    /// Info window caption, built in Reload from the rifle name and one of two localized strings in
    /// parentheses. Window reads it, so Reload must run before any ClickInfo.
    /// </summary>
    private string _header;

    // Use this for initialization
    void Start()
    {
        // Name text and panel state are first set here; afterwards they change only through
        // Reload, which RelodAllPanels calls.
        SetNameText();
        Reload();
    }

    void OnDestroy()
    {
    }
    public void ClickInfo()
    {
        // Both flags are static, so a click is ignored while any panel's info or research window
        // is open.
        if (!IsShowWindowsForInfo && !IsShowWindowsForResearch)
        {
            IsShowWindowsForInfo = true;
            Window();
        }
    }
    /// <summary>
    /// Called only from Reload when the rifle's flag is not 1, after the panel was reset to white
    /// with progress text and button hidden. It tints the panel, shows progress, chooses between
    /// the yellow tint and the research button, and may then finish the research.
    /// </summary>
    private void ReloadUnresearched()
    {
        // VSK94 is marked researched here instead of being tinted red, so it always counts as
        // researched on its next reload.
        if (Rifle == RiflesEnum.VSK94)
        {
            SaveGlobalVariableInt(_rifle.ToString(), 1);
        }
        else
        {
            Image image = GetComponent<Image>();
            if (image != null)
            {
                image.color = Color.red;
            }
        }

        Text expText = GetExpTextAndActivate();
        if (expText != null)
        {
            // Reload hid this text, and GetExpTextAndActivate only activates it on its first
            // successful lookup, so it must be shown again here.
            expText.gameObject.SetActive(true);
            var researchExperience = GetGlobalVariableAsInt(Rifle + ExperienceForResearchWeapon);
            if(researchExperience > 0 && ExperienceForResearch > 0)
            {
                // Integer percentage, multiplied before dividing so small fractions don't truncate
                // to 0. Example: 2500 stored toward 10000 gives 250000 / 10000 = 25, shown as 25%.
                // With nothing stored or a zero threshold, the else branch shows the threshold
                // followed by (0%), such as 10000(0%).
                expText.text = ((researchExperience*100)/ExperienceForResearch).ToString("0")+"%";
            }
            else { expText.text = ExperienceForResearch + "(0%)"; }
        }
        // CurrentResearchWeapon holds the int value of the rifle being researched and goes back to
        // 0 when research completes. That rifle's panel is tinted yellow instead of red.
        if (GetGlobalVariableAsInt(CurrentResearchWeapon) == (int) Rifle)
        {
            Image image = GetComponent<Image>();
            if (image != null)
            {
                image.color = Color.yellow;
            }
        }
        else if(GetGlobalVariableAsInt(PreviosRifle.ToString()) == 1)
        {
            UpdateResearchButton(true);
        }
        // May complete the research. If stored experience already meets the threshold, the rifle
        // is saved as researched and every panel, this one included, reloads in its researched
        // state before this call returns.
        UpdateExperiensCurrentWeapon();

      

    }

    /// <summary>
    /// Resets the panel to its default look, then rebuilds it from saved variables. Reload can
    /// re-enter itself: ReloadUnresearched calls UpdateExperiensCurrentWeapon, which calls
    /// RelodAllPanels. The nesting ends because a completed rifle's flag is saved as 1 before the
    /// panels reload, so its second reload takes the researched branch.
    /// </summary>
    private void Reload()
    {
        Image image = GetComponent<Image>();
        if (image!= null)
        {
            image.color = Color.white;
        }
        Text expText = GetExpTextAndActivate();
        if (expText != null)
        {
            // GetExpTextAndActivate turns this text on at its first lookup, so it is hidden again
            // here; only ReloadUnresearched shows it.
            expText.gameObject.SetActive(false);
        }
        UpdateResearchButton(false);

        

        

        // Only the exact value 1 counts as researched; any other stored value leaves the rifle
        // unresearched.
        _isResearched = GetGlobalVariableAsInt(Rifle.ToString()) == 1;
        if (_isResearched)
        {
            _header = GetName(Rifle) + "(" + LocalizationManager.Instance.LocalizationCollection.String50+ ")";
        }
        if (!_isResearched)
        {
            _header = GetName(Rifle) + "(" + LocalizationManager.Instance.LocalizationCollection.String51 + ")";
        }
        
        if (!_isResearched)
        {
            ReloadUnresearched();
        }
    }
    /// <summary> Обновить кнопку исследования </summary>
    private void UpdateResearchButton(bool state)
    {
        // Does nothing unless a direct child is named WeaponBotton. The label is rewritten on
        // every call, even when the button is being hidden.
        Transform bt = GetSpriteChildButton();
        if (bt != null)
        {

            bt.gameObject.SetActive(state);
            Text text = GetButtonText();
            if (text != null)
            {
                text.text = LocalizationManager.Instance.LocalizationCollection.String23;
            }
        }
    }
    /// <summary> Задать имя оружия, которое будет отоброжатся в списке </summary>
    public void SetNameText()
    {
        
        // Searches only the direct children of the WeaponPanel2 image for CanvasTextWeapon and
        // uses the first match. Nothing changes if either object is missing; unlike the progress
        // text, this lookup is not cached.
        Image image = GetSpriteChild();
        if (image != null)
        {
            for (int i = 0; i < image.transform.childCount; i++)
            {
                Transform trns = image.transform.GetChild(i);
                if (trns.name == "CanvasTextWeapon")
                {
                    Text nameText = trns.GetComponent<Text>();
                    nameText.text = GetName(Rifle);
                    break;
                }
            }
        }

    }

    /// <summary> Получить имя оружия </summary>
    public static string GetName(RiflesEnum rifle)
    {
        // Each rifle maps to its own localized string, read from LocalizationManager.Instance on
        // every call rather than stored. Enum values without a case return an empty string.
        switch (rifle)
        {
            case RiflesEnum.VSS: return LocalizationManager.Instance.LocalizationCollection.String32; 
            case RiflesEnum.VSK94: return LocalizationManager.Instance.LocalizationCollection.String26;
            case RiflesEnum.VSSK: return LocalizationManager.Instance.LocalizationCollection.String29;
            case RiflesEnum.SVD: return LocalizationManager.Instance.LocalizationCollection.String27;
            case RiflesEnum.SVU: return LocalizationManager.Instance.LocalizationCollection.String28;
            case RiflesEnum.SV98: return LocalizationManager.Instance.LocalizationCollection.String30;
            case RiflesEnum.M110SASS: return LocalizationManager.Instance.LocalizationCollection.String31;
            case RiflesEnum.SV98338: return LocalizationManager.Instance.LocalizationCollection.String43;
            case RiflesEnum.AWM: return LocalizationManager.Instance.LocalizationCollection.String64;
            case RiflesEnum.M40A5: return LocalizationManager.Instance.LocalizationCollection.String187;

            case RiflesEnum.ORSIS338: return LocalizationManager.Instance.LocalizationCollection.String222;
            case RiflesEnum.ORSIS308: return LocalizationManager.Instance.LocalizationCollection.String223;
            case RiflesEnum.ORSIS300: return LocalizationManager.Instance.LocalizationCollection.String224;
            default: return "";
        }
    }
    /// <summary> Получить имя бинокля </summary>
    public static string GetBinocularsName(BinocularisEnum bincl)
    {
        switch (bincl)
        {
            case BinocularisEnum.x8_SpeedDetector: return LocalizationManager.Instance.LocalizationCollection.String158;
            case BinocularisEnum.x8_RangeDetector: return LocalizationManager.Instance.LocalizationCollection.String157;
            case BinocularisEnum.x7: return LocalizationManager.Instance.LocalizationCollection.String156;
            default: return "";
        }
    }

    /// <summary> Получить количество опыта за покупку </summary>
    public static string GetExpCount(PurchasesName name)
    {
        // Returns the experience each experience purchase grants, as text: 5000 for the small one
        // and 12000 for the big one. Every other purchase returns an empty string.
        switch (name)
        {
            case PurchasesName.experience_small_consume: return 5000.ToString();
            case PurchasesName.experience_big_consume: return 12000.ToString();
            default: return "";
        }
    }
    /// <summary> Получить имя патрона для покупки </summary>
    public static string GetCartridgeName(PurchasesName name)
    {
        // Metric calibers get String63 after the number, while .308, .338 and .300WM end with the
        // caliber itself. Both experience purchases share String228.
        switch (name)
        {
            case PurchasesName.caliber9_consume: return 
                    LocalizationManager.Instance.LocalizationCollection.String102+ " 9 " +
                    LocalizationManager.Instance.LocalizationCollection.String63;
            case PurchasesName.caliber762_consume: return
                    LocalizationManager.Instance.LocalizationCollection.String102 + " 7.62 " +
                    LocalizationManager.Instance.LocalizationCollection.String63;
            case PurchasesName.caliber308_consume: return 
                    LocalizationManager.Instance.LocalizationCollection.String102 + " .308";
            case PurchasesName.caliber86_consume: return 
                    LocalizationManager.Instance.LocalizationCollection.String102 + " 8.6 " +
                    LocalizationManager.Instance.LocalizationCollection.String63;
            case PurchasesName.caliber338_consume: return 
                    LocalizationManager.Instance.LocalizationCollection.String102 + " .338";
            case PurchasesName.caliber127_consume: return 
                    LocalizationManager.Instance.LocalizationCollection.String102 + " 12.7 " +
                    LocalizationManager.Instance.LocalizationCollection.String63;
            case PurchasesName.caliber300_consume: return LocalizationManager.Instance.LocalizationCollection.String102 + " .300WM";
            case PurchasesName.experience_small_consume: return LocalizationManager.Instance.LocalizationCollection.String228;
            case PurchasesName.experience_big_consume: return LocalizationManager.Instance.LocalizationCollection.String228;
            default: return "";
        }
    }
    /// <summary> Получить имя настройки погоды </summary>
    public static string GetMeteoName(MeteoEnum meteo)
    {
        switch (meteo)
        {
            case MeteoEnum.ZeroMeteo: return LocalizationManager.Instance.LocalizationCollection.String182;
            case MeteoEnum.SimpleMeteo: return LocalizationManager.Instance.LocalizationCollection.String39;
            case MeteoEnum.MeteoWithBallisticCalc: return LocalizationManager.Instance.LocalizationCollection.String40;
            default: return "";
        }
    }
    /// <summary> Получить описание бинокля </summary>
    public static string GetBinocularsInfo(BinocularisEnum bincl)
    {
        switch (bincl)
        {
            // The range-detector and x7 binoculars share String38.
            case BinocularisEnum.x8_SpeedDetector: return LocalizationManager.Instance.LocalizationCollection.String78;
            case BinocularisEnum.x8_RangeDetector: return LocalizationManager.Instance.LocalizationCollection.String38;
            case BinocularisEnum.x7: return LocalizationManager.Instance.LocalizationCollection.String38;
            default: return "";
        }
    }
    /// <summary> Получить описание настройки погоды </summary>
    public static string GetMeteoInfo(MeteoEnum meteo)
    {
        switch (meteo)
        {
            // SimpleMeteo falls through, so it returns the same String41 as ZeroMeteo.
            case MeteoEnum.SimpleMeteo:
            case MeteoEnum.ZeroMeteo: return LocalizationManager.Instance.LocalizationCollection.String41;
            case MeteoEnum.MeteoWithBallisticCalc: return LocalizationManager.Instance.LocalizationCollection.String42;
            default: return "";
        }
    }

    /// <summary> Описание для виндовса </summary>
    public static string GetWeaponInfo(RiflesEnum rifle)
    {
        // Window uses this as the info window's body text. The cases mirror GetName, one localized
        // string per rifle, with an empty string for any other value.
        switch (rifle)
        {
            case RiflesEnum.VSS: return LocalizationManager.Instance.LocalizationCollection.String155; 
            case RiflesEnum.VSK94: return LocalizationManager.Instance.LocalizationCollection.String154;
            case RiflesEnum.VSSK: return LocalizationManager.Instance.LocalizationCollection.String153;
            case RiflesEnum.SVD: return LocalizationManager.Instance.LocalizationCollection.String33;
            case RiflesEnum.SVU: return LocalizationManager.Instance.LocalizationCollection.String152;
            case RiflesEnum.SV98: return LocalizationManager.Instance.LocalizationCollection.String35;
            case RiflesEnum.M110SASS: return LocalizationManager.Instance.LocalizationCollection.String34;
            case RiflesEnum.SV98338: return LocalizationManager.Instance.LocalizationCollection.String44;
            case RiflesEnum.AWM: return LocalizationManager.Instance.LocalizationCollection.String65;
            case RiflesEnum.M40A5: return LocalizationManager.Instance.LocalizationCollection.String188;

            case RiflesEnum.ORSIS338: return LocalizationManager.Instance.LocalizationCollection.String225;
            case RiflesEnum.ORSIS308: return LocalizationManager.Instance.LocalizationCollection.String226;
            case RiflesEnum.ORSIS300: return LocalizationManager.Instance.LocalizationCollection.String227;
            default: return "";
        }
    }

    /// <summary> Получить описание патрона для покупки </summary>
    public static string GetCartridgeInfo(PurchasesName name, CartridgeAmmo currentCount)
    {
        // Every caliber follows one pattern. First String144 and the caliber (metric ones followed
        // by String63), then a per-caliber string, which .300WM lacks. Then (100 String104). and
        // String103, followed by the rifles using the round, written with the strings GetName
        // returns (for 9 mm, String32 and String26, the VSS and VSK94). Last come a blank line,
        // String151, and the player's count from the matching CartridgeAmmo field.
        switch (name)
        {
            case PurchasesName.caliber9_consume: return LocalizationManager.Instance.LocalizationCollection.String144 + " 9" +
                                                     LocalizationManager.Instance.LocalizationCollection.String63 +
                                                     LocalizationManager.Instance.LocalizationCollection.String148 + 
                                                     " (100 "+
                                                     LocalizationManager.Instance.LocalizationCollection.String104+
                                                     "). "+
                                                     LocalizationManager.Instance.LocalizationCollection.String103+
                                                     " "+
                                                     LocalizationManager.Instance.LocalizationCollection.String32+
                                                     ", "+
                                                     LocalizationManager.Instance.LocalizationCollection.String26+ ".\n\n"+
                                                     LocalizationManager.Instance.LocalizationCollection.String151
                                                     + currentCount.Ammo9 + ". ";
            case PurchasesName.caliber762_consume: return LocalizationManager.Instance.LocalizationCollection.String144 + " 7.62" +
                                                        LocalizationManager.Instance.LocalizationCollection.String63 + 
                                                        LocalizationManager.Instance.LocalizationCollection.String145+ 
                                                        " (100 "+
                                                        LocalizationManager.Instance.LocalizationCollection.String104+
                                                        "). "+
                                                        LocalizationManager.Instance.LocalizationCollection.String103+
                                                        " " +
                                                        LocalizationManager.Instance.LocalizationCollection.String27 +
                                                        ", " +
                                                        LocalizationManager.Instance.LocalizationCollection.String28 +
                                                        ", " +
                                                        LocalizationManager.Instance.LocalizationCollection.String30 + ".\n\n" +
                                                        LocalizationManager.Instance.LocalizationCollection.String151
                                                     + currentCount.Ammo762 + ". ";
            case PurchasesName.caliber308_consume: return LocalizationManager.Instance.LocalizationCollection.String144 + " .308" +
                                                        LocalizationManager.Instance.LocalizationCollection.String146 + 
                                                        " (100 "+
                                                        LocalizationManager.Instance.LocalizationCollection.String104+
                                                        "). "+
                                                        LocalizationManager.Instance.LocalizationCollection.String103+
                                                        " "+ 
                                                        LocalizationManager.Instance.LocalizationCollection.String31+ 
                                                        ", "+ 
                                                        LocalizationManager.Instance.LocalizationCollection.String187 + 
                                                        ", "+
                                                        LocalizationManager.Instance.LocalizationCollection.String236 + ".\n\n" +
                                                        LocalizationManager.Instance.LocalizationCollection.String151
                                                     + currentCount.Ammo762_308 + ". ";
            case PurchasesName.caliber86_consume: return LocalizationManager.Instance.LocalizationCollection.String144 + " 8.6" +
                                                       LocalizationManager.Instance.LocalizationCollection.String63+
                                                       LocalizationManager.Instance.LocalizationCollection.String150 + 
                                                       " (100 "+
                                                       LocalizationManager.Instance.LocalizationCollection.String104+
                                                       "). "+
                                                       LocalizationManager.Instance.LocalizationCollection.String103+
                                                       " "+
                                                       LocalizationManager.Instance.LocalizationCollection.String43+ ".\n\n" +
                                                       LocalizationManager.Instance.LocalizationCollection.String151
                                                     + currentCount.Ammo86 + ". ";
            case PurchasesName.caliber338_consume: return LocalizationManager.Instance.LocalizationCollection.String144 + " .338" +
                                                     LocalizationManager.Instance.LocalizationCollection.String147 + 
                                                     " (100 "+
                                                     LocalizationManager.Instance.LocalizationCollection.String104+
                                                     "). "+
                                                     LocalizationManager.Instance.LocalizationCollection.String103+
                                                     " "+
                                                     LocalizationManager.Instance.LocalizationCollection.String64+ 
                                                     ", "+
                                                     LocalizationManager.Instance.LocalizationCollection.String235+  
                                                     ".\n\n" +
                                                     LocalizationManager.Instance.LocalizationCollection.String151
                                                     + currentCount.Ammo86_338 + ". ";
            case PurchasesName.caliber127_consume: return LocalizationManager.Instance.LocalizationCollection.String144 + " 12.7" +
                                                        LocalizationManager.Instance.LocalizationCollection.String63 + 
                                                        LocalizationManager.Instance.LocalizationCollection.String149 + 
                                                        " (100 "+
                                                        LocalizationManager.Instance.LocalizationCollection.String104+
                                                        "). "+
                                                        LocalizationManager.Instance.LocalizationCollection.String103+
                                                        " " +
                                                        LocalizationManager.Instance.LocalizationCollection.String29 + ".\n\n" +
                                                        LocalizationManager.Instance.LocalizationCollection.String151
                                                     + currentCount.Ammo127 + ". ";
            case PurchasesName.caliber300_consume: return LocalizationManager.Instance.LocalizationCollection.String144 + " .300WM" +
                                                        " (100 "+
                                                        LocalizationManager.Instance.LocalizationCollection.String104+
                                                        "). "+
                                                        LocalizationManager.Instance.LocalizationCollection.String103+
                                                        " " +
                                                        LocalizationManager.Instance.LocalizationCollection.String224 + ".\n\n" +
                                                        LocalizationManager.Instance.LocalizationCollection.String151
                                                     + currentCount.Ammo762_300WM + ". ";
            case PurchasesName.experience_small_consume: return LocalizationManager.Instance.LocalizationCollection.String229;
            case PurchasesName.experience_big_consume: return LocalizationManager.Instance.LocalizationCollection.String229;
            default: return "";
        }
    }
    /// <summary>
    /// Возвращает канвас и при первом запуске его активирует
    /// </summary>
    /// <returns></returns>
    public Text GetExpTextAndActivate()
    {
        // Finds CanvasTextExp among the direct children of the WeaponPanel2 image and activates it
        // only on the lookup that fills the cache. Later calls return the cached Text without
        // touching its active state. Returns null while either object is missing.
        if (_expTextMesh == null)
        {
            Image image = GetSpriteChild();
            if (image != null)
            {
                for (int i = 0; i < image.transform.childCount; i++)
                {
                    Transform trns = image.transform.GetChild(i);
                    if (trns.name == "CanvasTextExp")
                    {
                        trns.gameObject.SetActive(true);
                        _expTextMesh = trns.GetComponent<Text>();
                        break;
                    }
                }
            }
        }
        return _expTextMesh;
    }
    /// <summary>
    /// Возвращает канвас
    /// </summary>
    /// <returns></returns>
    public Text GetButtonText()
    {
        if (_buttonTextMesh == null)
        {
            Transform button = GetSpriteChildButton();
            if (button != null)
            {
                // GetComponentInChildren searches the button and its descendants depth first and,
                // by default, returns a component only from an active GameObject.
                // UpdateResearchButton calls this right after setting the button's active state,
                // so the cache fills only on a call made while the button is shown.
                _buttonTextMesh = button.transform.GetComponentInChildren<Text>();
            }
        }
        return _buttonTextMesh;
    }
    /// <summary>
    /// Возвращает кнопку
    /// </summary>
    /// <returns></returns>
    public Transform GetSpriteChildButton()
    {
        // Scans only direct children and keeps the first one named WeaponBotton; a button nested
        // deeper is not found.
        if (_childRendererButton == null)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform trns = transform.GetChild(i);
                if (trns.name == "WeaponBotton")
                {
                    _childRendererButton = trns;
                    break;
                }
            }
        }
        return _childRendererButton;
    }
    /// <summary>
    /// Возвращает картинку-бэкграунд
    /// </summary>
    /// <returns></returns>
    public Image GetSpriteChild()
    {
        // Caches the Image on the first direct child named WeaponPanel2. If that child has no
        // Image, the cache stays null and the scan repeats on the next call. GetExpTextAndActivate
        // and SetNameText search beneath this object.
        if (_childRendererBackgound == null)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform trns = transform.GetChild(i);
                if (trns.name == "WeaponPanel2")
                {
                    _childRendererBackgound = trns.GetComponent<Image>();
                    break;
                }
            }
        }
        return _childRendererBackgound;
    }
    /// <summary>
    /// Метод, вызывающиися каждый кард
    /// </summary>
    private void Update()
    {

        // Counts _closeOnWindow down by frame time. Only the frame where it reaches 0 or below
        // clears IsShowWindowsForInfo; after that it stays at or below 0, so the check is skipped
        // until a callback sets a new countdown.
        if (_closeOnWindow > 0)
        {
            _closeOnWindow -= Time.deltaTime;
            if (_closeOnWindow <= 0)
            {
                IsShowWindowsForInfo = false;
            }
        }

    }

    private void Window()
    {
        // Loads the Messages/MessageInfo prefab from a Resources folder on each call; if it can't
        // be loaded, no window appears. The prefab needs a MessageWND with its text fields
        // assigned.
        GameObject message = Resources.Load("Messages/MessageInfo") as GameObject;
        if (message != null)
        {
            MessageWND mes = Instantiate(message).GetComponent<MessageWND>();
            mes.Capiton.text = _header;
            mes.Content.text = GetWeaponInfo(Rifle);
            
            mes.OkButton.text = LocalizationManager.Instance.LocalizationCollection.String18;
            // MessageWND.ClickOk runs this callback and then destroys the window, so closing it
            // starts the 0.1 s countdown that frees IsShowWindowsForInfo for every panel.
            mes.ActionOk = (() =>
            {
                _closeOnWindow = 0.1f;
            });
        }
    }

    /// <summary>
    /// Перезагрузить все панели оружия
    /// </summary>
    private void RelodAllPanels()
    {
        // FindObjectsOfType returns the active WeaponPanelScript objects in the loaded scenes,
        // this one included, so every visible panel repaints after the shared variables change.
        WeaponPanelScript[] panels = FindObjectsOfType<WeaponPanelScript>();
        foreach (WeaponPanelScript weaponPanelScript in panels)
        {
            weaponPanelScript.Reload();
        } 
    }

    /// <summary>
    /// Обновить опыт текущего оружия в исследовании или отправить на исследование
    /// </summary>
    private void UpdateExperiensCurrentWeapon()
    {

        // Finishes research once stored experience reaches the threshold. Example: with a
        // threshold of 10000 and 10500 stored, the 500 surplus returns to free Experience and the
        // stored value is clamped to 10000. The rifle flag becomes 1 and CurrentResearchWeapon
        // goes back to 0 before all panels reload.
        int all = GetGlobalVariableAsInt(Rifle + ExperienceForResearchWeapon);
        if (all >= ExperienceForResearch)
        {
            int allExp = GetGlobalVariableAsInt(Experience);
            int onlyExp = all - ExperienceForResearch;
            allExp += onlyExp;
            
            SaveGlobalVariableInt(Rifle.ToString(), 1);
            SaveGlobalVariableInt(Rifle + ExperienceForResearchWeapon, ExperienceForResearch);
            SaveGlobalVariableInt(Experience, allExp);
            SaveGlobalVariableInt(CurrentResearchWeapon, 0);
            RelodAllPanels();
        }
    }
    public void Message()
    {
        // The guard is static, so only one research confirmation can be open across all panels.
        if (IsShowWindowsForResearch)
        {
            return;
        }
        IsShowWindowsForResearch = true;
        // Instantiate is passed as the last argument so the window is created through this
        // MonoBehaviour. The first callback spends experience; the second only starts the close
        // countdown and clears the research flag.
        SniperWindwosMessage.ShowYesCancel(LocalizationManager.Instance.LocalizationCollection.String3,
            LocalizationManager.Instance.LocalizationCollection.String24,
            () =>
            {
                int exp = GetGlobalVariableAsInt(Experience);

                // The test compares free experience with the whole threshold, not with what is
                // still missing. Example: threshold 10000 with 2000 stored; 12000 free takes this
                // branch and leaves 12000 - 8000 = 4000.
                if (exp >= ExperienceForResearch)
                {
                    // Only what the rifle still lacks is taken; experience already put in counts.
                    exp -= ExperienceForResearch - GetGlobalVariableAsInt(Rifle + ExperienceForResearchWeapon);
                    SaveGlobalVariableInt(Experience, exp);
                    SaveGlobalVariableInt(Rifle + ExperienceForResearchWeapon, ExperienceForResearch);
                    SaveGlobalVariableInt(Rifle.ToString(), 1);
                    SaveGlobalVariableInt(CurrentResearchWeapon, 0);
                }
                else
                {
                    // Otherwise all free experience moves into the rifle, which becomes the
                    // current research. Example: 9000 free with 2000 stored saves 11000 here. The
                    // reload below then sees 11000 >= 10000, marks the rifle researched and
                    // returns the 1000 surplus, the same outcome the if branch would give.
                    int oldexp = GetGlobalVariableAsInt(Rifle + ExperienceForResearchWeapon);
                    SaveGlobalVariableInt(Experience, 0);
                    SaveGlobalVariableInt(Rifle + ExperienceForResearchWeapon, oldexp + exp);
                    SaveGlobalVariableInt(CurrentResearchWeapon, (int) Rifle);
                }

                RelodAllPanels();
                IsShowWindowsForResearch = false;
                // IsShowWindowsForResearch is cleared at once; this 0.2 s countdown only clears
                // IsShowWindowsForInfo when it ends.
                _closeOnWindow = 0.2f;
            },
            () =>
            {
                _closeOnWindow = 0.1f;
                IsShowWindowsForResearch = false;
            },
            (obj)=> Instantiate(obj));
    }

    public void MessageClick()
    {
        Message();
    }
}
