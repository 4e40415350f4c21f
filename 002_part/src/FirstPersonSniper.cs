/*
 * Sets up and drives the local sniper's first-person rig in a Unity scene. StartAwake resets the
 * shared static WeaponState and GameSettings, loads the rifle, binocular and weather-station
 * prefabs, and parents them under one mount point. Start then wires the touch pads, mouse rotator,
 * screen orientation and HUD icons from the chosen rifle. After that, UI handlers switch the hand
 * mode through UpdatePerson, step the zoom, toggle auto-fire, auto-correction and the reticle
 * light, and open a drop table that BallisticWindow builds from the rifle's path arrays. Much of
 * the state is static and shared with other scripts, so StartAwake must run before Start reads
 * WeaponState.Rifle, and the binocular must exist before any handler touches _aimBinocularis.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Utility;
using System.Globalization;

public class FirstPersonSniper : MonoBehaviour
{
    #region Texture
    /// <summary>
    /// Walk-mode icons loaded in Start; ButtonModeClick shows the first for Crouch and the second
    /// for Walk.
    /// </summary>
    private Sprite _textSniper1;
    private Sprite _textSniper2;

    /// <summary>
    /// Reticle-light icons for the off and on states, swapped by ButtonLightClick after it flips
    /// GameSettings.IsReticleLigthOn.
    /// </summary>
    private Sprite _textureChangeColorReticleOff;
    private Sprite _textureChangeColorReticleOn;
    /// <summary>
    /// Released-state icon of the drop-table button; DropTableUp restores it, and
    /// _textureDropDownOn replaces it while the table is shown.
    /// </summary>
    private Sprite _textureDropDown;

    /// <summary>
    /// Кнопка открытия/закрытия прицела
    /// </summary>
    [SerializeField]
    public OnAim Aim;


    /// <summary>
    /// Направление выстрела
    /// </summary>
    [SerializeField]
    public MiniMap TargetDirection;

    [SerializeField]
    public bool IsEnemyNetwork { get; set; }

    /// <summary>
    /// Скрипт перезарядки, свича на на стрельбу,
    /// выбором патронов
    /// </summary>
    [SerializeField]
    public SniperFirstPersonCharacter SniperCharacter;

    /// <summary>
    /// Fire button controller; Start attaches a DetectRangeHandler to it that writes the measured
    /// distance and speed into the binocular scope, so the binocular has to exist by then.
    /// </summary>
    [SerializeField]
    private ShotInit _fireInit; // кнопка выстрела

    public ShotInit FireInit
    {
        get
        {
            return _fireInit;
        }
        set
        {
            _fireInit = value;
        }
    }

    /// <summary>
    /// Левый круг
    /// </summary>
    [SerializeField]
    private SniperTouchPad _leftTouchPad;

    public SniperTouchPad LeftTouchPad
    {
        get
        {
            return _leftTouchPad;
        }
        set
        {
            _leftTouchPad = value;
        }
    }

    /// <summary>
    /// Правый круг
    /// </summary>
    [SerializeField]
    private SniperTouchPad _rightTouchPad;

    public SniperTouchPad RightTouchPad
    {
        get
        {
            return _rightTouchPad;
        }
        set
        {
            _rightTouchPad = value;
        }
    }

    /// <summary>
    /// Кнопка переключения на винтовку
    /// </summary>
    [SerializeField]
    public Toggle RifleToggle;
    /// <summary>
    /// Кнопка переключения на бинокль
    /// </summary>
    [SerializeField]
    public Toggle BinocleToggle;
    /// <summary>
    /// Кнопка переключения на метеостанцию
    /// </summary>
    [SerializeField]
    public Toggle MeteoToggle;

    /// <summary>
    /// Кноака включения прицела
    /// </summary>
    [SerializeField]
    public Button SkopeButton;


    /// <summary>
    /// Событие для выстерела
    /// </summary>
    [SerializeField]
    private GameObject EventSystemObject;


    /// <summary>
    /// Горизонтальная рамко
    /// </summary>
    [SerializeField]
    public Image HorRamka;
    /// <summary>
    /// Вертикальная рамка
    /// </summary>
    [SerializeField]
    public Image VerRamka;


    /// <summary>
    /// Поля с текстом в горизонтальной рамке
    /// </summary>
    [SerializeField]
    public RectTransform HorRamkaText;
    /// <summary>
    /// Поля с тесктом в вертмкальной рамке
    /// </summary>
    [SerializeField]
    public RectTransform VerRamkaText;

    /// <summary>
    /// Поля с текстом в горизонтальной рамке
    /// </summary>
    [SerializeField]
    public RectTransform HorRamkaText2;
    /// <summary>
    /// Поля с тесктом в вертмкальной рамке
    /// </summary>
    [SerializeField]
    public RectTransform VerRamkaText2;


    /// <summary>
    /// Стрелка в горизонтальной рамке
    /// </summary>
    [SerializeField]
    public GameObject HorArrow;

    /// <summary>
    /// Стрелка в вертикальной рамке
    /// </summary>
    [SerializeField]
    public GameObject VerArrow;

    /// <summary>
    /// Позиция снайпра
    /// </summary>
    private int _positionNumber;


    /// <summary>
    /// Таблица сноса
    /// </summary>
    [SerializeField]
    public Image DropTableImageComponent;

    /// <summary>
    /// Значек прицела
    /// </summary>
    [SerializeField]
    public Image SkopeImageComponent;

    /// <summary>
    /// Значек Подсветка
    /// </summary>
    [SerializeField]
    public Image LightImageComponent;

    /// <summary>
    /// Значек Перемещение
    /// </summary>
    [SerializeField]
    public Image ModeImageComponent;

    /// <summary>
    /// Значек Автоматический режим
    /// </summary>
    [SerializeField]
    public Image AutoImageComponent;

    /// <summary>
    /// Значек Автопоправка
    /// </summary>
    [SerializeField]
    public Image AutocorrectionImageComponent;

    /// <summary>
    /// Текст для отображения кратно отображения прицела
    /// </summary>
    [SerializeField]
    public Text ZoomTextComponent;

    /// <summary>
    /// Текст для отображения перемещения винтовки снайпером по горизонатали рамки в щтрихах
    /// </summary>
    [SerializeField]
    public Text LeftRamkaTextComponent;

    /// <summary>
    /// Текст для отображения перемещения винтовки снайпером по вертикали в рамки штрихах
    /// </summary>
    [SerializeField]
    public Text RigthRamkaTextComponent;

    /// <summary>
    /// Скорость
    /// </summary>
    [SerializeField]
    public Text SpeedTextComponent;

    /// <summary>
    /// Дальность
    /// </summary>
    [SerializeField]
    public Text RangeTextComponent;

    /// <summary>
    /// Кнопка увеличения кратности прицела
    /// </summary>
    [SerializeField]
    public GameObject ZoomButtonComponent;

    /// <summary>
    /// Кнопка включения автострельбы
    /// </summary>
    [SerializeField]
    public GameObject AutoButtonComponent;

    /// <summary>
    /// Кнопка автопоправки дальномера
    /// </summary>
    [SerializeField]
    public GameObject AutocorrectionButtonComponent;

    /// <summary>
    /// Горизонтальный документ
    /// </summary>
    [SerializeField]
    public GameObject LeftRamkaComponent;

    /// <summary>
    /// Вертикальный документ
    /// </summary>
    [SerializeField]
    public GameObject RigthRamkaComponent;

    /// <summary>
    /// Кнопка стрельбы
    /// </summary>
    [SerializeField]
    public GameObject FireComponent;


    /// <summary>
    /// Кнопка выхода
    /// </summary>
    [SerializeField]
    public GameObject PanelExitComponent;

    #endregion

    /// <summary>
    /// Сообщение о покупке метеостанции
    /// </summary>
    private bool _isMessWindWeatherStation = false;
    /// <summary>
    ///  Сообщение подверждения выхода
    /// </summary>
    private bool _isMessage = false;

    /// <summary>
    /// Путь полета пули
    /// </summary>
    private BulletSegementPath[] _path;
    /// <summary>
    /// Path with wind, copied from WeaponState.Rifle.DropDownTableWind in BallisticWindow; like
    /// _path, entry i - 1 belongs to distance i, and only HClick and HorizontalOffset are read from
    /// it.
    /// </summary>
    private BulletSegementPath[] _pathWind;

    /// <summary>
    /// Заголовок таблицы
    /// </summary>
    private string _titleDropDaownTable = "";

    /// <summary>
    /// Таблица баллистики. Начальный шаг
    /// </summary>
    private int _tableStep = 0;
    /// <summary>
    /// Таблица баллистики. Конечный шаг
    /// </summary>
    private int _tableMax = 0;

    /// <summary>
    /// Click increment between drop-table rows when the rifle maps vertical correction; with the
    /// starting count of 2 the rows read 2, 4, 6 and so on.
    /// </summary>
    private const int CLICK_STEP = 2;

    /// <summary>
    /// Auto-fire icons: _textureAuto while IsEnableAutoShooting is on, _textureSemi while it is
    /// off; chosen in Start and in ButtonAutolick.
    /// </summary>
    private Sprite _textureSemi;
    private Sprite _textureAuto;
    /// <summary>
    /// Auto-correction icons, chosen from IsAutoCorrectionOn in Start and in ButtonAutocorrect.
    /// </summary>
    private Sprite _textureAutocorrectOn;
    private Sprite _textureAutocorrectOff;

    /// <summary>
    /// Ходьба
    /// </summary>
    private SniperOnWalk _walk;


    /// <summary>
    /// Instances that StartAwake creates and parents under the rig; UpdatePerson and
    /// ButtonSkopeClick show, hide and move them. Each stays null when its type produced no prefab.
    /// </summary>
    private GameObject _meteoGameObject;
    private GameObject _binocularisGameObject;
    private GameObject _rifleGameObject;

    /// <summary>
    /// Scope script inside the binocular instance, plus its Arms child. While the player looks
    /// through the binocular the scope is active and the arms are hidden; otherwise it is the other
    /// way round.
    /// </summary>
    private OnAimBinocularis _aimBinocularis;
    private GameObject _armsBinocularis;

    /// <summary>
    /// Виртуальные корректоры
    /// </summary>
    private VarticalCorrect _verticalCorrector;
    /// <summary>
    /// Found lazily by AppWindowSizeChanged through GetScriptBytTag and kept once found, so later
    /// resizes reuse them.
    /// </summary>
    private HorizontalCorrect _horizontalCorrector;

    /// <summary>
    /// Cameras of the corrector wheel panels, looked up and cached the same way as the correctors.
    /// </summary>
    private WheelVerticalCamera _verticalCameraForCorrector;
    private WheelHorizontalCamera _horizontalCameraForCorrector;

    /// <summary>
    /// Counts drop-table presses made at specific click settings; DropTableDown uses it to set
    /// WeaponState.HappyDevice. StartAwake resets it to zero.
    /// </summary>
    private int _happyCounter = 0;
    /// <summary>
    /// Pressed-state icon of the drop-table button.
    /// </summary>
    private Sprite _textureDropDownOn;

    /// <summary>
    /// Drop-table window and its script, created once by BallisticWindow from the
    /// Messages/DropDownMessage prefab; a non-null _dropTable means the table content has already
    /// been filled.
    /// </summary>
    private DropTableMessage _scriptDropTable;
    private GameObject _dropTable;

    /// <summary>
    /// Rifle used in this scene. It equals WeaponState.CurrentRifleType except in the Training1
    /// scene, where StartAwake forces SVD. The reticle lookups and the drop table read this field,
    /// not the saved type.
    /// </summary>
    private RiflesEnum _currentrifle;


    /// <summary>
    /// Builds the parameter object for a rifle type and forwards isOnlyParametersInit. SV98 and
    /// ORSIS338 also get true as an extra first argument. RiflesEnum.None and any value without a
    /// case return null.
    /// </summary>
    public static IConcreteRifle InitRifle(RiflesEnum rifle, bool isOnlyParametersInit = false)
    {
        switch (rifle)
        {
            case RiflesEnum.SVD:
                return new SVDRifle(isOnlyParametersInit);
            case RiflesEnum.VSS:
                return new VSSRifle(isOnlyParametersInit);
            case RiflesEnum.VSK94:
                return new VSK94Rifle(isOnlyParametersInit);
            case RiflesEnum.VSSK:
                return new VSSKRifle(isOnlyParametersInit);
            case RiflesEnum.SVU:
                return new SVURifle(isOnlyParametersInit);
            case RiflesEnum.SV98:
                return new SV98Rifle(true, isOnlyParametersInit);
            case RiflesEnum.SV98338:
                return new SV98338Rifle(isOnlyParametersInit);
            case RiflesEnum.M110SASS:
                return new M110Rifle(isOnlyParametersInit);
            case RiflesEnum.AWM:
                return new AWMRifle(isOnlyParametersInit);
            case RiflesEnum.M40A5:
                return new M40A5Rifle(isOnlyParametersInit);
            case RiflesEnum.ORSIS338:
                return new ORSIS338Rifle(true, isOnlyParametersInit);
            case RiflesEnum.ORSIS308:
                return new ORSIS308Rifle(isOnlyParametersInit);
            case RiflesEnum.ORSIS300:
                return new ORSIS300Rifle(isOnlyParametersInit);
            default:
                return null;
        }
    }

    /// <summary>
    /// Saves settings when the rig is destroyed, through a newly created GameSettingsPrefs.
    /// </summary>
    private void OnDestroy()
    {
        GameSettingsPrefs settings = new GameSettingsPrefs();
        settings.Save();
    }
    /// <summary>
    /// When true, Start returns before any setup, and ButtonModeClick does not forward mode changes
    /// over the network.
    /// </summary>
    public bool IsProxy
    {
        get;
        set;
    }

    /// <summary>
    /// Resets the static weapon and hand state and loads saved settings before picking the
    /// equipment, so values from a previous level do not carry over. Unset rifle, binocular and
    /// meteo types fall back to VSK94, x7 and ZeroMeteo.
    /// </summary>
    internal void StartAwake()
    {
        _happyCounter = 0;

        GameSettings.HandMode = HandMode.Rifle;
        GameSettings.IsReticleLigthOn = false;
        WeaponState.MenuOn = false;
        WeaponState.IsAiming = false;
        WeaponState.IsScopeReticleOn = false;
        WeaponState.BeginShoting = false;
        WeaponState.RifleState = RifleState.Shot;

        GameSettingsPrefs gameSettings = new GameSettingsPrefs();
        gameSettings.Load();

        // A fresh environment is created on every call; BallisticWindow builds its own
        // BaseEnvironment for the table title and does not read this one.
        WeaponState.Environment = new BaseEnvironment();

        if (WeaponState.CurrentRifleType == RiflesEnum.None)
        {
            WeaponState.CurrentRifleType = RiflesEnum.VSK94;
        }
        if (WeaponState.CurrentBinocularisType == BinocularisEnum.None)
        {
            WeaponState.CurrentBinocularisType = BinocularisEnum.x7;
        }
        if (WeaponState.CurrentMeteoType == MeteoEnum.None)
        {
            WeaponState.CurrentMeteoType = MeteoEnum.ZeroMeteo;
        }

        _currentrifle = WeaponState.CurrentRifleType;

        // The Training1 scene uses the SVD whatever rifle is saved; only _currentrifle changes,
        // and WeaponState.CurrentRifleType keeps the saved value.
        if (SceneManager.GetActiveScene().name == "Training1")
        {
            _currentrifle = RiflesEnum.SVD;
        }

        GameObject rifleObj = null;
        GameObject binocur = null;
        GameObject meteoObj = null;

        // Each rifle type loads its own prefab from Resources and names the instance. The three
        // ORSIS types share the T500Rifle prefab and name but get separate parameter objects from
        // InitRifle. A type with no case leaves rifleObj null, so the attach block below is
        // skipped.
        switch (_currentrifle)
        {
            case RiflesEnum.SVD:
                rifleObj = Instantiate(Resources.Load("Prefabs/SVDRifle") as GameObject);
                rifleObj.name = "SVD";
                WeaponState.Rifle = InitRifle(_currentrifle);
                break;
            case RiflesEnum.VSS:
                rifleObj = Instantiate(Resources.Load("Prefabs/VSSRifle") as GameObject);
                rifleObj.name = "VSS";
                WeaponState.Rifle = InitRifle(_currentrifle);
                break;
            case RiflesEnum.VSK94:
                rifleObj = Instantiate(Resources.Load("Prefabs/VSK94Rifle") as GameObject);
                rifleObj.name = "VSK94";
                WeaponState.Rifle = InitRifle(_currentrifle);
                break;
            case RiflesEnum.VSSK:
                rifleObj = Instantiate(Resources.Load("Prefabs/VSSKRifle") as GameObject);
                rifleObj.name = "VSSK";
                WeaponState.Rifle = InitRifle(_currentrifle);
                break;
            case RiflesEnum.SVU:
                rifleObj = Instantiate(Resources.Load("Prefabs/SVURifle") as GameObject);
                rifleObj.name = "SVU";
                WeaponState.Rifle = InitRifle(_currentrifle);
                break;
            case RiflesEnum.SV98:
                rifleObj = Instantiate(Resources.Load("Prefabs/SV98Rifle") as GameObject);
                rifleObj.name = "SV98";
                WeaponState.Rifle = InitRifle(_currentrifle);
                break;
            case RiflesEnum.SV98338:
                rifleObj = Instantiate(Resources.Load("Prefabs/SV98338Rifle") as GameObject);
                rifleObj.name = "SV98-338";
                WeaponState.Rifle = InitRifle(_currentrifle);
                break;
            case RiflesEnum.M110SASS:
                rifleObj = Instantiate(Resources.Load("Prefabs/M110Rifle") as GameObject);
                rifleObj.name = "M110SASS";
                WeaponState.Rifle = InitRifle(_currentrifle);
                break;
            case RiflesEnum.AWM:
                rifleObj = Instantiate(Resources.Load("Prefabs/AWMRifle") as GameObject);
                rifleObj.name = "AWM";
                WeaponState.Rifle = InitRifle(_currentrifle);
                break;
            case RiflesEnum.M40A5:
                rifleObj = Instantiate(Resources.Load("Prefabs/M40A5") as GameObject);
                rifleObj.name = "M40A5";
                WeaponState.Rifle = InitRifle(_currentrifle);
                break;
            case RiflesEnum.ORSIS300:
            case RiflesEnum.ORSIS308:
            case RiflesEnum.ORSIS338:
                rifleObj = Instantiate(Resources.Load("Prefabs/T500Rifle") as GameObject);
                rifleObj.name = "ORSIS T5000";
                WeaponState.Rifle = InitRifle(_currentrifle);
                break;
        }

        // Attaching needs both the parameter object and the instance. The rig's first child's
        // first child is the mount point for rifle, binocular and weather station, so that
        // hierarchy must exist. The camera tagged pCam becomes the minimap's rifle camera.
        if (WeaponState.Rifle != null && rifleObj != null)
        {
            TargetDirection.RifleCamera = GameObject.FindGameObjectWithTag("pCam").GetComponent<Camera>();

            Transform tr = this.transform.GetChild(0).GetChild(0);
            rifleObj.transform.parent = tr;
            rifleObj.transform.localPosition = new Vector3(0f, 0f, 0f);

            _rifleGameObject = rifleObj;

            // The animation script is optional; when it is present it receives the scope
            // controller.
            var animationScript = rifleObj.transform.GetComponentInChildren<AnimationScript>();
            if(animationScript != null)
            {
                animationScript.Aim = Aim;
            }

            // The toggles and the scope button are handed to Aim before SkopeCamera runs.
            Aim.BinocleToggle = BinocleToggle;
            Aim.RifleToggle = RifleToggle;
            Aim.MeteoToggle = MeteoToggle;
            Aim.SkopeButton = SkopeButton;

            Aim.SkopeCamera();
        }

        // Runs only after _currentrifle is final, because the reticle choice depends on it.
        ChangeReticle();

        // Both x8 variants reuse the x7 Binocle prefab, then swap the texture on the object named
        // ReticleBinocularis and set its local z to 57. That object must be found once the prefab
        // is instantiated, because its transform is used without a null check.
        switch (WeaponState.CurrentBinocularisType)
        {
            case BinocularisEnum.None:
                break;
            case BinocularisEnum.x7:
                binocur = Instantiate(Resources.Load("Prefabs/Binocle") as GameObject);
                binocur.name = "x7Binocularis";
                WeaponState.Binocularis = new x7_Binocularis();
                break;
            case BinocularisEnum.x8_RangeDetector:
                binocur = Instantiate(Resources.Load("Prefabs/Binocle") as GameObject);
                binocur.name = "x8Binocularis";
                Texture2D reticle8 = Resources.Load<Texture2D>("Binocularis/8xReticle");
                GameObject ret = GameObject.Find("ReticleBinocularis");
                ret.transform.GetComponent<MeshRenderer>().material.mainTexture = reticle8;
                ret.transform.localPosition = new Vector3(0f, 0f, 57);
                WeaponState.Binocularis = new x8_Binoclularis();
                break;
            case BinocularisEnum.x8_SpeedDetector:
                binocur = Instantiate(Resources.Load("Prefabs/Binocle") as GameObject);
                binocur.name = "x8SBinocularis";
                Texture2D reticle8_1 = Resources.Load<Texture2D>("Binocularis/8xReticle");
                GameObject ret1 = GameObject.Find("ReticleBinocularis");
                ret1.transform.GetComponent<MeshRenderer>().material.mainTexture = reticle8_1;
                ret1.transform.localPosition = new Vector3(0f, 0f, 57);
                WeaponState.Binocularis = new x8_Binocularis_Speed();
                break;
        }

        // The speed and range text fields are given to the scope before UpdateTextState refreshes
        // them. The binocular, its scope and its arms then start hidden, and UpdatePerson shows
        // them when the hand mode becomes Binocularis.
        if (WeaponState.Binocularis != null && binocur != null)
        {
            TargetDirection.BinocleCamera = GameObject.FindGameObjectWithTag("bCam").GetComponent<Camera>();

            Transform tr = this.transform.GetChild(0).GetChild(0);
            binocur.transform.parent = tr;
            binocur.transform.localPosition = new Vector3(0f, 0f, 0f);

            _binocularisGameObject = binocur;

            OnAimBinocularis binAim =  _binocularisGameObject.GetComponentInChildren<OnAimBinocularis>();
            binAim.SkopeCamera();
            _aimBinocularis = binAim;
            _aimBinocularis.SpeedText = SpeedTextComponent;
            _aimBinocularis.RangeText = RangeTextComponent;
            _aimBinocularis.UpdateTextState();


            _armsBinocularis = _binocularisGameObject.transform.Find("Arms").gameObject;

            _aimBinocularis.gameObject.SetActive(false);
            _armsBinocularis.SetActive(false);
            _binocularisGameObject.SetActive(false);
        }

        // At first meteoObj holds the prefab asset. Once it is instantiated, the variable is
        // replaced by the instance, so the parenting below moves the scene copy and not the asset.
        switch (WeaponState.CurrentMeteoType)
        {
            case MeteoEnum.None:
                break;
            case MeteoEnum.ZeroMeteo: meteoObj = Resources.Load("Prefabs/Meteo-Zero") as GameObject; break;
            case MeteoEnum.SimpleMeteo: meteoObj = Resources.Load("Prefabs/Meteo") as GameObject; break;
            case MeteoEnum.MeteoWithBallisticCalc: meteoObj = Resources.Load("Prefabs/Meteo2") as GameObject; break;
        }
        if (meteoObj != null)
        {
            GameObject meteoInstance = Instantiate(meteoObj);
            meteoInstance.name = "Meteostation";
            // WeaponState.Meteostation is assigned only when a prefab loaded; for MeteoEnum.None
            // it keeps whatever value it already had.
            WeaponState.Meteostation = new Meteostation();
            // Only the MeteoWithBallisticCalc type turns on the ballistic calculator of the weather
            // station.
            if (WeaponState.CurrentMeteoType == MeteoEnum.MeteoWithBallisticCalc)
            {
                WeaponState.Meteostation.IsEnableBallisticCalculator = true;
            }
            meteoObj = meteoInstance;
        }

        // The weather station is attached at the shared mount point and hidden until MeteoDown
        // selects it.
        if (WeaponState.Meteostation != null && meteoObj != null)
        {
            Transform tr = this.transform.GetChild(0).GetChild(0);
            meteoObj.transform.parent = tr;
            meteoObj.transform.localPosition = new Vector3(0f, 0f, 0f);

            _meteoGameObject = meteoObj;
            _meteoGameObject.SetActive(false);
        }

        // Активация скриптов для сетевой игры
        if (GameSettings.IsNetwork)
        {
            // In network games the rifle reaches the SniperNetwork component on this object
            // through NetorkShotinProvider; MessageWindow and ButtonModeClick call it there.
            WeaponState.Rifle.NetorkShotinProvider = GetComponent<SniperNetwork>();
        }
    }
    // Use this for initialization
    void Start()
    {
        // A proxy skips every step below, including the touch pads, screen orientation and HUD
        // setup.
        if (IsProxy)
        {
            return;
        }

        // The event system object is switched on if it was inactive, so that the UI buttons
        // receive input.
        if (EventSystemObject != null && !EventSystemObject.activeSelf)
        {
            EventSystemObject.SetActive(true);
        }

        // Offline, the equipment is set up here. In network games Start does not call StartAwake,
        // yet the lines below read WeaponState.Rifle, so it must already be set before Start runs.
        if (!GameSettings.IsNetwork)
        {
            StartAwake();
        }
        // Aim is read again from the children and replaces any value set in the inspector.
        Aim = GetComponentInChildren<OnAim>();

        // Скрипт ходьбы
        _walk = GetComponentInChildren<SniperOnWalk>();

        // The rotator is added at runtime to the first child. Its range allows 90 degrees
        // vertically and 361 horizontally, and vertical auto-zero follows the user setting. Both
        // pads share it; the left pad has IsMove set and the right pad does not.
        SniperSimpleMoseRotator mouseRotator = transform.GetChild(0).gameObject.AddComponent<SniperSimpleMoseRotator>();
        mouseRotator.rotationRange = new Vector2(90f, 361f);
        mouseRotator.autoZeroHorizontalOnMobile = false;
        mouseRotator.autoZeroVerticalOnMobile = GameSettings.IsEnableAutoZeroVertical;
        SniperMouseRotator = mouseRotator;

        LeftTouchPad.SniperMouseRotator = mouseRotator;
        RightTouchPad.SniperMouseRotator = mouseRotator;

        LeftTouchPad.IsMove = true;
        RightTouchPad.IsMove = false;

        // The absolute-move setting gives the left pad Absolute, while the absolute-rotate setting
        // gives the right pad Spring rather than Absolute; without those settings both pads use
        // Relative.
        if (GameSettings.IsUseMoveTouchTypeAbsolute)
        {
            LeftTouchPad.ControlType = SniperTouchPad.ControlStyle.Absolute;
        }
        else
        {
            LeftTouchPad.ControlType = SniperTouchPad.ControlStyle.Relative;
        }

        if (GameSettings.IsUseRotateTouchTypeAbsolute)
        {
            RightTouchPad.ControlType = SniperTouchPad.ControlStyle.Spring;
        }
        else
        {
            RightTouchPad.ControlType = SniperTouchPad.ControlStyle.Relative;
        }

        // The screen may rotate only between the two landscape orientations.
        Screen.orientation = ScreenOrientation.AutoRotation;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;


        _textSniper1 = Resources.Load<Sprite>("Buttons/WalkMode/Sniper1");
        _textSniper2 = Resources.Load<Sprite>("Buttons/WalkMode/Sniper2");
        _textureChangeColorReticleOff = Resources.Load<Sprite>("Buttons/LightOff");
        _textureChangeColorReticleOn = Resources.Load<Sprite>("Buttons/LightOn");
        _textureDropDown = Resources.Load<Sprite>("Buttons/DropDownOff");
        _textureDropDownOn = Resources.Load<Sprite>("Buttons/DropDownOn");
        _textureSemi = Resources.Load<Sprite>("Buttons/SemiAuto/Semi");
        _textureAuto = Resources.Load<Sprite>("Buttons/SemiAuto/Auto");
        _textureAutocorrectOn = Resources.Load<Sprite>("Buttons/Autocorrect/AutoCorrectEnable");
        _textureAutocorrectOff = Resources.Load<Sprite>("Buttons/Autocorrect/AutoCorrectDisable");

        // Each detected distance and speed goes straight into the binocular scope, so
        // _aimBinocularis must be set whenever the handler fires.
        FireInit.DetectRangeHandler = (distance, speed) =>
        {
            _aimBinocularis.Range = distance;
            _aimBinocularis.Speed = speed;
            Debug.Log(_aimBinocularis.Speed);
        };

        // Lets a subclass adjust its layout to the current screen size before the HUD is filled.
        WindowSizeChanged();

        // The HUD follows the rifle. The zoom button and its text appear only for a zoomed scope.
        // The auto-fire and auto-correction buttons are hidden when the rifle does not allow them;
        // otherwise their icons show the current state.
        if (WeaponState.Rifle.IsZoomedScope)
        {
            ZoomButtonComponent.SetActive(true);
            Aim.SetMagnification();
            ZoomTextComponent.text = WeaponState.Rifle.CurrentIncreaseRate.ToString(CultureInfo.InvariantCulture);
        }
        else
        {
            ZoomButtonComponent.SetActive(false);
        }
        if (WeaponState.Rifle.IsAllowAutoShooting)
        {
            Sprite texture = null;

            if (WeaponState.Rifle.IsEnableAutoShooting)
            {
                texture = _textureAuto;
            }
            else
            {
                texture = _textureSemi;
            }

            AutoImageComponent.sprite = texture;
        }
        else
        {
            AutoButtonComponent.SetActive(false);
        }

        if (WeaponState.Rifle.IsAutoCorrectionEnable)
        {
            Sprite texture = null;
            if (WeaponState.Rifle.IsAutoCorrectionOn)
            {
                texture = _textureAutocorrectOn;
            }
            else
            {
                texture = _textureAutocorrectOff;
            }
            AutocorrectionImageComponent.sprite = texture;
        }
        else
        {
            AutocorrectionButtonComponent.SetActive(false);
        }

        // The left frame text shows the vertical click count, and the right frame text shows the
        // horizontal one.
        LeftRamkaTextComponent.text = WeaponState.Rifle.VerticalClickCount.ToString(CultureInfo.InvariantCulture);
        RigthRamkaTextComponent.text = WeaponState.Rifle.HorizontalClickCount.ToString(CultureInfo.InvariantCulture);


        // Arcade mode hides both correction frames, the drop-table button, and the CorrectorVer
        // and CorrectorHor siblings of the left frame.
        if (GameSettings.IsArcade)
        {
            LeftRamkaComponent.SetActive(false);
            RigthRamkaComponent.SetActive(false);
            DropTableImageComponent.gameObject.SetActive(false);

            LeftRamkaComponent.transform.parent.Find("CorrectorVer").gameObject.SetActive(false);
            LeftRamkaComponent.transform.parent.Find("CorrectorHor").gameObject.SetActive(false);
        }

        GameSettings.DisableDrawInstansin(this.SniperCharacter.transform, GameSettings.IsDrawInstansing,
            HorRamka, VerRamka, HorRamkaText, VerRamkaText, HorRamkaText2, VerRamkaText2, HorArrow, VerArrow);

        // Applies a position stored by SetPosition before Start, or zero if none was stored.
        SniperCharacter.SetPosition(_positionNumber);
    }

    public void SetPosition(int position)
    {
        // Only stores the value, and Start applies it; after Start, ForeceSetPosition is the call
        // that takes effect at once.
        _positionNumber = position;
    }

    public void ForeceSetPosition(int position)
    {
        _positionNumber = position;
        // Stores the position and applies it immediately, for use after Start has run.
        SniperCharacter.SetPosition(_positionNumber);
    }

    private void ChangeReticle()
    {
        // The lit flag picks the emission colour of the object tagged SightReticle: red when the
        // light is on, black when it is off. If no object carries that tag, only the texture
        // lookup runs.
        bool isLigth = false;
        if (GameSettings.IsReticleLigthOn)
        {
            GetRecticleLigth();
            isLigth = true;
        }
        else
        {
            GetRecticle();
        }
        GameObject reticle = GameObject.FindGameObjectWithTag("SightReticle");
        if (reticle != null)
        {
            reticle.transform.GetComponent<MeshRenderer>().material.SetColor("_EmissionColor", isLigth ? Color.red : Color.black);
        }
    }

    /// <summary>
    /// Rifles that share a scope share one texture, for example VSS and VSK94, or M110SASS, AWM and
    /// M40A5. Any other value falls back to the SVD reticle.
    /// </summary>
    public Texture2D GetRecticle()
    {
        // The lookup uses _currentrifle, so in Training1 it gives the SVD texture even when
        // another rifle is saved.
        switch (_currentrifle)
        {
            case RiflesEnum.SVD:
                return Resources.Load<Texture2D>("Rifles/SVD/PSO1_Reticle");
            case RiflesEnum.VSS:
                return Resources.Load<Texture2D>("Rifles/VSS/псо-1-М2-1");
            case RiflesEnum.VSK94:
                return Resources.Load<Texture2D>("Rifles/VSS/псо-1-М2-1");
            case RiflesEnum.VSSK:
                return Resources.Load<Texture2D>("Rifles/VSSK/vssk2");
            case RiflesEnum.SVU:
                return Resources.Load<Texture2D>("Rifles/SVD/PSO1_Reticle");
            case RiflesEnum.SV98:
                return Resources.Load<Texture2D>("Rifles/SV98/1p69Reticle");
            case RiflesEnum.SV98338:
                return Resources.Load<Texture2D>("Rifles/SV98338/1p69Reticle");
            case RiflesEnum.M110SASS:
                return Resources.Load<Texture2D>("Rifles/m110/Mildot");
            case RiflesEnum.AWM:
                return Resources.Load<Texture2D>("Rifles/m110/Mildot");
            case RiflesEnum.M40A5:
                return Resources.Load<Texture2D>("Rifles/m110/Mildot");
            case RiflesEnum.ORSIS300:
            case RiflesEnum.ORSIS308:
            case RiflesEnum.ORSIS338:
                return Resources.Load<Texture2D>("Rifles/T5000/MildotT5000");
        }
        return Resources.Load<Texture2D>("Rifles/SVD/PSO1_Reticle");
    }


    /// <summary>
    /// Lit counterpart of GetRecticle with the same rifle grouping: each case loads the Ligth
    /// texture of the matching scope, and unknown values fall back to the lit SVD reticle.
    /// </summary>
    public Texture2D GetRecticleLigth()
    {
        switch (_currentrifle)
        {
            case RiflesEnum.SVD:
                return Resources.Load<Texture2D>("Rifles/SVD/PSO1_ReticleLigth");
            case RiflesEnum.VSS:
                return Resources.Load<Texture2D>("Rifles/VSS/псо-1-М2-1Ligth");
            case RiflesEnum.VSK94:
                return Resources.Load<Texture2D>("Rifles/VSS/псо-1-М2-1Ligth");
            case RiflesEnum.VSSK:
                return Resources.Load<Texture2D>("Rifles/VSSK/VSSK2Ligth");
            case RiflesEnum.SVU:
                return Resources.Load<Texture2D>("Rifles/SVD/PSO1_ReticleLigth");
            case RiflesEnum.SV98:
                return Resources.Load<Texture2D>("Rifles/SV98/1p69Ligth");
            case RiflesEnum.SV98338:
                return Resources.Load<Texture2D>("Rifles/SV98338/1p69Ligth");
            case RiflesEnum.M110SASS:
                return Resources.Load<Texture2D>("Rifles/m110/MildotLigth");
            case RiflesEnum.AWM:
                return Resources.Load<Texture2D>("Rifles/m110/MildotLigth");
            case RiflesEnum.M40A5:
                return Resources.Load<Texture2D>("Rifles/m110/MildotLigth");
            case RiflesEnum.ORSIS300:
            case RiflesEnum.ORSIS308:
            case RiflesEnum.ORSIS338:
                return Resources.Load<Texture2D>("Rifles/T5000/MildotT5000Ligth");
        }
        return Resources.Load<Texture2D>("Rifles/SVD/PSO1_ReticleLigth");
    }

    void Application_windowSizeChanged(int width, int height)
    {
        // Forwards a window resize to AppWindowSizeChanged, which refreshes the correctors, their
        // cameras and both scopes.
        AppWindowSizeChanged();
    }

    protected T GetScriptBytTag<T>(string tag) where T : MonoBehaviour
    {
        // Scans every object of type T and stops at the first one that has the tag. If none has
        // it, the last candidate scanned is returned, and null only when no object of type T
        // exists. Example: with candidates A, B and C where only B is tagged, the result is B;
        // with none tagged, it is C.
        T result = null;
        T[] candidates = GameObject.FindObjectsOfType<T>();
        foreach (T candidate in candidates)
        {
            result = candidate;
            if (candidate.gameObject.tag == tag)
            {
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// Refreshes the corrector wheels, their cameras, both scopes and the subclass hook. The wheels
    /// are looked up lazily and kept once found.
    /// </summary>
    private void AppWindowSizeChanged()
    {
        // Each lookup is tried again on every call for as long as its field is still null.
        if (_verticalCorrector == null)
        {
            _verticalCorrector = GetScriptBytTag<VarticalCorrect>("WheelVerticalPanel");
        }

        if (_horizontalCorrector == null)
        {
            _horizontalCorrector = GetScriptBytTag<HorizontalCorrect>("WheelHorizontalPanel");
        }

        if (_verticalCorrector != null)
        {
            _verticalCorrector.SizeChanged();
        }

        if (_horizontalCorrector != null)
        {
            _horizontalCorrector.SizeChanged();
        }

        if (_verticalCameraForCorrector == null)
        {
            _verticalCameraForCorrector = GetScriptBytTag<WheelVerticalCamera>("WheelVerticalPanel");
        }

        if (_horizontalCameraForCorrector == null)
        {
            _horizontalCameraForCorrector = GetScriptBytTag<WheelHorizontalCamera>("WheelHorizontalPanel");
        }

        if (_verticalCameraForCorrector != null)
        {
            _verticalCameraForCorrector.SizeChanged();
        }

        if (_horizontalCameraForCorrector != null)
        {
            _horizontalCameraForCorrector.SizeChanged();
        }

        // Both scopes are resized without null checks, so StartAwake must have created the
        // binocular; the subclass hook runs last.
        Aim.SizeChanged();
        _aimBinocularis.SizeChanged();

        WindowSizeChanged();
    }

    /// <summary>
    /// Дополнительная обработка ресайзинга экрана в дочерних классах
    /// </summary>
    protected virtual void WindowSizeChanged()
    {

    }


    private void UpdatePerson(HandMode oldHandMode)
    {
        // Called after GameSettings.HandMode already holds the new mode, with the mode being left
        // as its argument; every caller returns early on the same mode, so the two always differ.
        // The rotator's auto-zero and the white scope icon reset first, then the old mode's
        // closing action runs and the new mode is set up.
        SniperMouseRotator.autoZeroVerticalOnMobile = false;
        SkopeImageComponent.color = Color.white;

        // Closing action when leaving the rifle: correctors on, scope closed if it was showing the
        // reticle, and IsAiming and IsShow cleared on the rifle animator.
        Action SniperHandAction = () =>
        {
            Aim.OnOfCorrectors(true);

            if (WeaponState.IsScopeReticleOn)
            {
                WeaponState.IsScopeReticleOn = false;
                Aim.OnOf(false, true);
            }

            Animator anim = _rifleGameObject.transform.GetChild(0).gameObject.GetComponent<Animator>();
            if (anim != null)
            {
                anim.SetBool("IsAiming", false);
                anim.SetBool("IsShow", false);
            }
        };

        // Closing action when leaving the binocular: range and speed texts hidden, binocular,
        // scope and arms disabled, and aiming cleared.
        Action BinocularHandAction = () =>
        {
            RangeTextComponent.gameObject.SetActive(false);
            SpeedTextComponent.gameObject.SetActive(false);

            _binocularisGameObject.SetActive(false);
            _aimBinocularis.gameObject.SetActive(false);
            _armsBinocularis.SetActive(false);
            WeaponState.IsAiming = false;
        };

        // Closing action when leaving the weather station: it goes back to the mount origin, which
        // undoes the raised position from ButtonSkopeClick, then it is hidden and aiming is
        // cleared.
        Action MeteoHandAction = () =>
        {
            _meteoGameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
            _meteoGameObject.SetActive(false);
            WeaponState.IsAiming = false;
        };

        switch (GameSettings.HandMode)
        {
            case HandMode.Rifle:
                if (oldHandMode == HandMode.Meteo)
                {
                    MeteoHandAction();
                }

                if (oldHandMode == HandMode.Binocularis)
                {
                    BinocularHandAction();
                }

                // Returning to the rifle shows the fire button and sets IsShow on the animator if
                // it is not already set.
                FireComponent.SetActive(true);
                Animator anim = _rifleGameObject.transform.GetChild(0).gameObject.GetComponent<Animator>();
                if (anim != null)
                {
                    if (!anim.GetBool("IsShow"))
                    {
                        anim.SetBool("IsShow", true);
                    }
                }

                // Rifle mode turns the correctors off and rebuilds the zoom button from the
                // rifle's scope. Of the three modes, only the weather station passes true to
                // OnOffMainCamerCullingMask.
                Aim.OnOfCorrectors(false);

                if (WeaponState.Rifle.IsZoomedScope)
                {
                    ZoomButtonComponent.SetActive(true);
                    Aim.SetMagnification();
                    ZoomTextComponent.text = WeaponState.Rifle.CurrentIncreaseRate.ToString(CultureInfo.InvariantCulture);
                }
                else
                {
                    ZoomButtonComponent.SetActive(false);
                }

                Aim.OnOffMainCamerCullingMask(false);

                break;
            case HandMode.Binocularis:
                if (oldHandMode == HandMode.Rifle)
                {
                    SniperHandAction();
                }

                if (oldHandMode == HandMode.Meteo)
                {
                    MeteoHandAction();
                }

                // The binocular opens in the arms view: the object and the arms are active, the
                // scope stays off until ButtonSkopeClick, and the fire button is hidden. The zoom
                // button follows the binocular's own scope.
                _binocularisGameObject.SetActive(true);

                _aimBinocularis.gameObject.SetActive(false);
                _aimBinocularis.UpdateTextState();
                _armsBinocularis.SetActive(true);

                FireComponent.SetActive(false);


                if (WeaponState.Binocularis.IsZoomedScope)
                {
                    ZoomButtonComponent.SetActive(true);
                    _aimBinocularis.SetMagnification();
                    ZoomTextComponent.text = WeaponState.Binocularis.CurrentIncreaseRate.ToString(CultureInfo.InvariantCulture);
                }
                else
                {
                    ZoomButtonComponent.SetActive(false);
                }

                Aim.OnOffMainCamerCullingMask(false);
                break;
            case HandMode.Meteo:
                if (oldHandMode == HandMode.Rifle)
                {
                    SniperHandAction();
                }

                if (oldHandMode == HandMode.Binocularis)
                {
                    BinocularHandAction();
                }

                // The weather station has no zoom or fire button, and it is shown only if
                // StartAwake created it.
                ZoomButtonComponent.SetActive(false);
                FireComponent.SetActive(false);

                if (_meteoGameObject != null)
                {
                    _meteoGameObject.SetActive(true);
                }

                Aim.OnOffMainCamerCullingMask(true);
                break;
        }
    }

    /// <summary>
    /// Set in Start. UpdatePerson and ButtonSkopeClick write its auto-zero flag, so neither can run
    /// before Start.
    /// </summary>
    private SniperSimpleMoseRotator SniperMouseRotator
    {
        get;
        set;
    }

    void Update()
    {
       
    }
    void LateUpdate()
    {
        // Escape opens the exit confirmation; MessageWindow ignores repeated presses while one is
        // already open.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            MessageWindow();
        }
    }



    public void ButtonExit()
    {
        MessageWindow();
    }

    public void ButtonAutocorrect()
    {
        // Nothing happens unless the rifle supports auto-correction; after the toggle the icon is
        // set again from the new state.
        if (WeaponState.Rifle.IsAutoCorrectionEnable)
        {
            WeaponState.Rifle.IsAutoCorrectionOn = !WeaponState.Rifle.IsAutoCorrectionOn;
            Sprite texture = null;
            if (WeaponState.Rifle.IsAutoCorrectionOn)
            {
                texture = _textureAutocorrectOn;
            }
            else
            {
                texture = _textureAutocorrectOff;
            }
            AutocorrectionImageComponent.sprite = texture;
        }
    }

    /// <summary>
    /// Кнопка включения автострельбы
    /// </summary>
    public void ButtonAutolick()
    {
        // Same pattern as ButtonAutocorrect: only a rifle that allows auto-fire can toggle it, and
        // the icon follows the new value.
        if (WeaponState.Rifle.IsAllowAutoShooting)
        {
            WeaponState.Rifle.IsEnableAutoShooting = !WeaponState.Rifle.IsEnableAutoShooting;
            Sprite texture = null;
            if (WeaponState.Rifle.IsEnableAutoShooting)
            {
                texture = _textureAuto;
            }
            else
            {
                texture = _textureSemi;
            }

            AutoImageComponent.sprite = texture;
        }
    }

    public void ButtonZoomMaxClick()
    {
        // Jumps to the last entry of the IncreaseRate list of the scope in hand, so that list must
        // not be empty; in weather-station mode neither branch runs.
        if (GameSettings.HandMode == HandMode.Rifle)
        {
            if (WeaponState.Rifle.IsZoomedScope)
            {
                WeaponState.Rifle.CurrentIncreaseRate = WeaponState.Rifle.IncreaseRate[WeaponState.Rifle.IncreaseRate.Count - 1];
                Aim.SetMagnification();
                ZoomTextComponent.text = WeaponState.Rifle.CurrentIncreaseRate.ToString(CultureInfo.InvariantCulture);
            }
        }
        else
        {
            if (GameSettings.HandMode == HandMode.Binocularis)
            {
                if (WeaponState.Binocularis.IsZoomedScope)
                {
                    WeaponState.Binocularis.CurrentIncreaseRate = WeaponState.Binocularis.IncreaseRate[WeaponState.Binocularis.IncreaseRate.Count - 1];
                    _aimBinocularis.SetMagnification();
                    ZoomTextComponent.text = WeaponState.Binocularis.CurrentIncreaseRate.ToString(CultureInfo.InvariantCulture);
                }
            }
        }
    }


    public void ButtonZoomMinClick()
    {
        // Jumps to the first entry of IncreaseRate for the scope in hand; the weather station is
        // ignored, as in ButtonZoomMaxClick.
        if (GameSettings.HandMode == HandMode.Rifle)
        {
            if (WeaponState.Rifle.IsZoomedScope)
            {
                WeaponState.Rifle.CurrentIncreaseRate = WeaponState.Rifle.IncreaseRate[0];
                Aim.SetMagnification();
                ZoomTextComponent.text = WeaponState.Rifle.CurrentIncreaseRate.ToString(CultureInfo.InvariantCulture);
            }
        }
        else
        {
            if (GameSettings.HandMode == HandMode.Binocularis)
            {
                if (WeaponState.Binocularis.IsZoomedScope)
                {
                    WeaponState.Binocularis.CurrentIncreaseRate = WeaponState.Binocularis.IncreaseRate[0];
                    _aimBinocularis.SetMagnification();
                    ZoomTextComponent.text = WeaponState.Binocularis.CurrentIncreaseRate.ToString(CultureInfo.InvariantCulture);
                }
            }
        }
    }

    public void ButtonZoomClick()
    {
        if (GameSettings.HandMode == HandMode.Meteo)
        {
            return;
        }
        // Steps to the next entry and wraps to the first after the last. With rates 3, 6 and 9, a
        // rate of 3 becomes 6 and a rate of 9 becomes 3. If the current rate matches no entry, it
        // stays unchanged, but the text is still refreshed.
        if (GameSettings.HandMode == HandMode.Rifle)
        {
            if (WeaponState.Rifle.IsZoomedScope)
            {
                for (int i = 0; i < WeaponState.Rifle.IncreaseRate.Count; i++)
                {
                    var zoom = WeaponState.Rifle.IncreaseRate[i];
                    if (WeaponState.Rifle.CurrentIncreaseRate.Equals(zoom) && i < WeaponState.Rifle.IncreaseRate.Count - 1)
                    {
                        WeaponState.Rifle.CurrentIncreaseRate = WeaponState.Rifle.IncreaseRate[i + 1];
                        Aim.SetMagnification();
                        break;
                    }
                    if (WeaponState.Rifle.CurrentIncreaseRate.Equals(zoom))
                    {
                        WeaponState.Rifle.CurrentIncreaseRate = WeaponState.Rifle.IncreaseRate[0];
                        Aim.SetMagnification();
                        break;
                    }
                }
                ZoomTextComponent.text = WeaponState.Rifle.CurrentIncreaseRate.ToString(CultureInfo.InvariantCulture);
            }
        }
        else
        {
            if (GameSettings.HandMode == HandMode.Binocularis)
            {
                if (WeaponState.Binocularis.IsZoomedScope)
                {
                    // Same stepping as the rifle branch, applied to the binocular's list and
                    // scope.
                    for (int i = 0; i < WeaponState.Binocularis.IncreaseRate.Count; i++)
                    {
                        var zoom = WeaponState.Binocularis.IncreaseRate[i];
                        if (WeaponState.Binocularis.CurrentIncreaseRate.Equals(zoom) && i < WeaponState.Binocularis.IncreaseRate.Count - 1)
                        {
                            WeaponState.Binocularis.CurrentIncreaseRate = WeaponState.Binocularis.IncreaseRate[i + 1];
                            _aimBinocularis.SetMagnification();
                            break;
                        }
                        if (WeaponState.Binocularis.CurrentIncreaseRate.Equals(zoom))
                        {
                            WeaponState.Binocularis.CurrentIncreaseRate = WeaponState.Binocularis.IncreaseRate[0];
                            _aimBinocularis.SetMagnification();
                            break;
                        }
                    }
                    ZoomTextComponent.text = WeaponState.Binocularis.CurrentIncreaseRate.ToString(CultureInfo.InvariantCulture);
                }
            }
        }
    }

    /// <summary>
    /// При клике изменяется кратность прицела
    /// </summary>
    public void ButtonZoomClickBack()
    {
        if (GameSettings.HandMode == HandMode.Meteo)
        {
            return;
        }
        // Reverse of ButtonZoomClick: steps to the previous entry and wraps to the last from the
        // first. With rates 3, 6 and 9, a rate of 6 becomes 3 and a rate of 3 becomes 9.
        if (GameSettings.HandMode == HandMode.Rifle)
        {
            if (WeaponState.Rifle.IsZoomedScope)
            {
                for (int i = 0; i < WeaponState.Rifle.IncreaseRate.Count; i++)
                {
                    var zoom = WeaponState.Rifle.IncreaseRate[i];
                    if (WeaponState.Rifle.CurrentIncreaseRate.Equals(zoom) && i > 0)
                    {
                        WeaponState.Rifle.CurrentIncreaseRate = WeaponState.Rifle.IncreaseRate[i - 1];
                        Aim.SetMagnification();
                        break;
                    }
                    if (WeaponState.Rifle.CurrentIncreaseRate.Equals(zoom))
                    {
                        WeaponState.Rifle.CurrentIncreaseRate = WeaponState.Rifle.IncreaseRate[WeaponState.Rifle.IncreaseRate.Count - 1];
                        Aim.SetMagnification();
                        break;
                    }
                }
                ZoomTextComponent.text = WeaponState.Rifle.CurrentIncreaseRate.ToString(CultureInfo.InvariantCulture);
            }
        }
        else
        {
            if (GameSettings.HandMode == HandMode.Binocularis)
            {
                if (WeaponState.Binocularis.IsZoomedScope)
                {
                    for (int i = 0; i < WeaponState.Binocularis.IncreaseRate.Count; i++)
                    {
                        var zoom = WeaponState.Binocularis.IncreaseRate[i];
                        if (WeaponState.Binocularis.CurrentIncreaseRate.Equals(zoom) && i > 0)
                        {
                            WeaponState.Binocularis.CurrentIncreaseRate = WeaponState.Binocularis.IncreaseRate[i - 1];
                            _aimBinocularis.SetMagnification();
                            break;
                        }
                        if (WeaponState.Binocularis.CurrentIncreaseRate.Equals(zoom))
                        {
                            WeaponState.Binocularis.CurrentIncreaseRate = WeaponState.Binocularis.IncreaseRate[WeaponState.Binocularis.IncreaseRate.Count - 1];
                            _aimBinocularis.SetMagnification();
                            break;
                        }
                    }
                    ZoomTextComponent.text = WeaponState.Binocularis.CurrentIncreaseRate.ToString(CultureInfo.InvariantCulture);
                }
            }
        }
    }

    /// <summary>
    /// При клике кнопки изменяется дейсвие снайпера
    /// </summary>
    public void ButtonModeClick()
    {
        // WalkClick runs first, and the code below reads whatever WeaponState.WalkMode holds
        // afterwards. Crouch clears IsWalkingSniper, and any other mode sets it.
        _walk.WalkClick();

        if (WeaponState.WalkMode == SniperState.Crouch)
        {
            SniperCharacter.IsWalkingSniper = false;
        }
        else
        {
            SniperCharacter.IsWalkingSniper = true;
        }

        // Only Crouch and Walk have icons; any other mode assigns a null sprite.
        Sprite texture = null;
        switch (WeaponState.WalkMode)
        {
            case SniperState.Crouch:
                texture = _textSniper1;
                break;
            case SniperState.Walk:
                texture = _textSniper2;
                break;
        }

        // Change texture
        ModeImageComponent.sprite = texture;

        // In network games the new mode is sent through the rifle's network provider.
        if (GameSettings.IsNetwork && !IsProxy)
        {
            WeaponState.Rifle.NetorkShotinProvider.ChangeMode(WeaponState.WalkMode);
        }
    }

    public void ButtonLightClick()
    {
        // Flips the shared light flag, updates the reticle emission, then sets the button icon.
        GameSettings.IsReticleLigthOn = !GameSettings.IsReticleLigthOn;
        ChangeReticle();

        if (GameSettings.IsReticleLigthOn)
        {
            LightImageComponent.sprite = _textureChangeColorReticleOn;
        }
        else
        {
            LightImageComponent.sprite = _textureChangeColorReticleOff;
        }
    }

    public void ButtonSkopeClick()
    {
        // Blocked while the rifle animator is reloading, correcting or shooting.
        if (varifyThatModeChange() == false)
        {
            return;
        }

        // The rifle hands the toggle to Aim; the binocular and the weather station flip
        // WeaponState.IsAiming here.
        if (GameSettings.HandMode == HandMode.Rifle)
        {
            Aim.SkopeClick();
        }
        else
        {
            if (GameSettings.HandMode == HandMode.Binocularis)
            {
                WeaponState.IsAiming = !WeaponState.IsAiming;
                if (WeaponState.IsAiming)
                {
                    _aimBinocularis.gameObject.SetActive(true);
                    _armsBinocularis.SetActive(false);

                    // Only the x8 binoculars show the fire button while the player looks through
                    // them.
                    if (WeaponState.CurrentBinocularisType == BinocularisEnum.x8_RangeDetector || WeaponState.CurrentBinocularisType == BinocularisEnum.x8_SpeedDetector)
                    {
                        FireComponent.SetActive(true);
                    }
                }
                else
                {
                    _aimBinocularis.gameObject.SetActive(false);
                    _armsBinocularis.SetActive(true);

                    FireComponent.SetActive(false);
                }

                // The culling flag stays false for the binocular and true for the weather station,
                // matching the values UpdatePerson sets.
                Aim.OnOffMainCamerCullingMask(false);
                _aimBinocularis.UpdateTextState();
            }
            else
            {
                if (GameSettings.HandMode == HandMode.Meteo)
                {
                    WeaponState.IsAiming = !WeaponState.IsAiming;
                    if (WeaponState.IsAiming)
                    {
                        // Aiming with the weather station raises it to the local position (0,
                        // 0.03, -0.12); leaving aim puts it back at the origin.
                        _meteoGameObject.transform.localPosition = new Vector3(0f, 0.03f, -0.120f);
                    }
                    else
                    {
                        _meteoGameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
                    }
                    Aim.OnOffMainCamerCullingMask(true);
                }
            }
        }

        // autoZeroVerticalOnMobile is turned off on entering aim and back to the user's setting on
        // leaving it.
        if (WeaponState.IsAiming)
        {
            SniperMouseRotator.autoZeroVerticalOnMobile = false;
            SkopeImageComponent.color = Color.yellow;
        }
        else
        {
            SniperMouseRotator.autoZeroVerticalOnMobile = GameSettings.IsEnableAutoZeroVertical;
            SkopeImageComponent.color = Color.white;
        }

    }

    /// <summary>
    /// Only the rifle can block a mode change: if its animator has IsReload, IsHorizontalCorrect,
    /// IsVerticalCorrect or IsShot set, the result is false. Binocular and weather-station modes,
    /// and a rifle with no Animator on its first child, give true.
    /// </summary>
    private bool varifyThatModeChange()
    {
        bool isChange = true;

        if (GameSettings.HandMode == HandMode.Rifle)
        {
            Animator anim = _rifleGameObject.transform.GetChild(0).gameObject.GetComponent<Animator>();
            if (anim != null)
            {
                if (anim.GetBool("IsReload") || anim.GetBool("IsHorizontalCorrect") || anim.GetBool("IsVerticalCorrect") || anim.GetBool("IsShot"))
                {
                    isChange = false;
                }
            }
        }

        return isChange;
    }

    public void RifleDown()
    {
        // Presses in the same mode are ignored; this switch back to the rifle does not call
        // varifyThatModeChange.
        if (GameSettings.HandMode == HandMode.Rifle)
        {
            return;
        }

        var old = GameSettings.HandMode;

        GameSettings.HandMode = HandMode.Rifle;
        UpdatePerson(old);
    }

    public void BinocleDown()
    {
        // Ignored in binocular mode or while the rifle is busy. Otherwise the new mode is stored
        // first, and UpdatePerson receives the old one.
        if (GameSettings.HandMode == HandMode.Binocularis)
        {
            return;
        }

        if (!varifyThatModeChange())
        {
            return;
        }

        var old = GameSettings.HandMode;

        GameSettings.HandMode = HandMode.Binocularis;
        UpdatePerson(old);
    }

    public void MeteoDown()
    {
        // Without a weather station, the purchase message is shown before any other check.
        if (WeaponState.CurrentMeteoType == MeteoEnum.None)
        {
            MessageWindowForBuyWeatherStation();
            return;
        }

        if (GameSettings.HandMode == HandMode.Meteo)
        {
            return;
        }

        if (!varifyThatModeChange())
        {
            return;
        }

        var old = GameSettings.HandMode;

        GameSettings.HandMode = HandMode.Meteo;
        UpdatePerson(old);
    }

    public void DropTableDown()
    {
        // The pressed icon is set on every press, before the table is built or shown.
        DropTableImageComponent.sprite = _textureDropDownOn;

        // Each press at vertical 16 and horizontal 13 adds one, and from the eighth such press on
        // HappyDevice is set false. Once the counter is at least 7, presses at vertical 12 and
        // horizontal 1 also add one; they set HappyDevice true only when the count reaches exactly
        // 10 while it is false, and false otherwise. Example: seven presses at 16/13 give 7, then
        // three at 12/1 give 8 (false), 9 (false) and 10 (true).
        if (WeaponState.Rifle != null && WeaponState.Rifle.VerticalClickCount == 16 && WeaponState.Rifle.HorizontalClickCount == 13)
        {
            _happyCounter++;
            if(_happyCounter > 7)
            {
                WeaponState.HappyDevice = false;
            }
        }
        else if(WeaponState.Rifle != null && _happyCounter >= 7 && WeaponState.Rifle.VerticalClickCount == 12 && WeaponState.Rifle.HorizontalClickCount == 1)
        {
            _happyCounter++;
            if (_happyCounter == 10 && WeaponState.HappyDevice == false)
            {
                WeaponState.HappyDevice = true;
            }
            else
            {
                WeaponState.HappyDevice = false;
            }
        }

        // The table is built before it is shown; BallisticWindow creates _dropTable on the first
        // press.
        BallisticWindow();
        GameSettings.IsShowDropDownTable = true;
        _dropTable.SetActive(true);
    }

    public void DropTableUp()
    {
        // Hides the table and restores the released icon; the built table is kept for the next
        // press.
        GameSettings.IsShowDropDownTable = false;
        DropTableImageComponent.sprite = _textureDropDown;
        _dropTable.SetActive(false);
    }

    private void MessageWindow()
    {
        // The flag stops a second confirmation from opening while one is up; both the yes and the
        // cancel callbacks clear it.
        if (_isMessage)
        {
            return;
        }

        _isMessage = true;

        SniperWindwosMessage.ShowYesCancel(LocalizationManager.Instance.LocalizationCollection.String3,
            LocalizationManager.Instance.LocalizationCollection.String2, () =>
          {
              // On yes, a network game leaves through the rifle's network provider if one is set.
              // Offline, Benchrest and LevelArcada go back to SelectBattle, Tir and Training1 go
              // to Battle, and any other scene sends Stop to its LevelSettingsBase if one exists.
              Level.IsExitFromBattle = true;
              if (GameSettings.IsNetwork)
              {
                  if (WeaponState.Rifle.NetorkShotinProvider != null)
                  {
                      WeaponState.Rifle.NetorkShotinProvider.Exit();
                  }
              }
              else
              {
                  var currentName = SceneManager.GetActiveScene().name;

                  if (currentName == "Benchrest" || currentName == "LevelArcada")
                  {
                      SceneHelper.LoadLevel("SelectBattle");
                  }
                  else
                  {
                      if (currentName == "Tir" || currentName == "Training1")
                      {
                          SceneHelper.LoadLevel("Battle");
                      }
                      else
                      {
                          LevelSettingsBase levelSettings = FindObjectOfType<LevelSettingsBase>();
                          if (levelSettings != null)
                          {
                              levelSettings.SendMessage("Stop");
                          }
                      }
                  }
              }

              _isMessage = false;
          }, () =>
          {
              _isMessage = false;
          },obj =>
          {
              // The window prefab is instantiated by this factory callback.
              return Instantiate(obj);
          });
    }

    private void MessageWindowForBuyWeatherStation()
    {
        // Same guard as MessageWindow: one purchase message at a time, cleared by its OK callback.
        if (_isMessWindWeatherStation)
        {
            return;
        }
        _isMessWindWeatherStation = true;

        SniperWindwosMessage.ShowОк(LocalizationManager.Instance.LocalizationCollection.String25,
            LocalizationManager.Instance.LocalizationCollection.String22, () =>
            {
                _isMessWindWeatherStation = false;
            }, obj =>
            {
                GameObject res = Instantiate(obj);
                return res;
            });
    }

    private void BallisticWindow()
    {
        // Everything here runs only while _dropTable is null, so the table is filled once per rig;
        // later calls leave the shown content unchanged.
        if (_dropTable == null)
        {
            if (String.IsNullOrEmpty(_titleDropDaownTable))
            {
                GameObject dropTableMessageObject = Resources.Load("Messages/DropDownMessage") as GameObject;
                if (dropTableMessageObject != null)
                {
                    _dropTable = Instantiate(dropTableMessageObject);
                    _scriptDropTable = _dropTable.GetComponent<DropTableMessage>();
                }

                IBullet bul = null;
                BaseEnvironment en = new BaseEnvironment();
                // Each rifle picks the bullet named in the title, the table's distance step and
                // its last distance. Example: SVD steps by 100 up to 1300, which gives 13 rows;
                // VSS steps by 50 up to 400, which gives 8 rows.
                switch (_currentrifle)
                {
                    case RiflesEnum.M110SASS:
                    case RiflesEnum.M40A5:
                    case RiflesEnum.ORSIS308:
                        bul = new M118LRBullet();
                        _tableStep = 100;
                        _tableMax = 1300;
                        break;
                    case RiflesEnum.SVD:
                    case RiflesEnum.SVU:
                        bul = new b7n1Bullet();
                        _tableStep = 100;
                        _tableMax = 1300;
                        break;
                    case RiflesEnum.VSS:
                    case RiflesEnum.VSK94:
                        bul = new sp5Bullet();
                        _tableStep = 50;
                        _tableMax = 400;
                        break;
                    case RiflesEnum.VSSK:
                        bul = new sc130();
                        _tableStep = 50;
                        _tableMax = 600;
                        break;
                    case RiflesEnum.SV98:
                        bul = new b7n1Bullet();
                        _tableStep = 100;
                        _tableMax = 1300;
                        break;
                    case RiflesEnum.SV98338:
                        bul = new sc152();
                        _tableStep = 100;
                        _tableMax = 1500;
                        break;
                    case RiflesEnum.AWM:
                    case RiflesEnum.ORSIS338:
                        bul = new Bullet338LM();
                        _tableStep = 100;
                        _tableMax = 1500;
                        break;
                    case RiflesEnum.ORSIS300:
                        bul = new Bullet300WM();
                        _tableStep = 100;
                        _tableMax = 1200;
                        break;
                }
                // The path arrays come from the rifle's precomputed tables. The title takes
                // pressure, altitude and temperature from a fresh BaseEnvironment; placeholder {9}
                // (String12) leads it, and String11 comes before RifleDistanceShot.
                _path = WeaponState.Rifle.DropDownTable;
                _pathWind = WeaponState.Rifle.DropDownTableWind;
                _titleDropDaownTable = string.Format("{9} {0},  {1}{2}, {3}{4}, {5}{6} {7}:{8}", bul.Name, en.Psi.ToString("0"), "%",
                                        en.Alt.ToString("0.0"), "mm Hg", en.Temp, "°C", LocalizationManager.Instance.LocalizationCollection.String11,
                                            WeaponState.Rifle.RifleDistanceShot, LocalizationManager.Instance.LocalizationCollection.String12);
                _scriptDropTable.Capiton.text = _titleDropDaownTable;
            }

            // Column headers come from the localization collection at the moment the table is
            // built.
            _scriptDropTable.Header1.text = LocalizationManager.Instance.LocalizationCollection.String13;
            _scriptDropTable.Header2.text = LocalizationManager.Instance.LocalizationCollection.String14;
            _scriptDropTable.Header3.text = LocalizationManager.Instance.LocalizationCollection.String15;
            _scriptDropTable.Header4.text = LocalizationManager.Instance.LocalizationCollection.String16;
            _scriptDropTable.Header5.text = LocalizationManager.Instance.LocalizationCollection.String17;

            // Each column is gathered as one string, with a newline after every row.
            var count = 0;
            var clickCount = 2;
            var distance = "";
            var drop = "";
            var windDrop = "";
            var deflection = "";
            var wind = "";
            // Distance i reads entry i - 1 of both paths, so each array needs at least _tableMax
            // entries. Example: a step of 100 up to 1300 reads entries 99, 199 and so on up to
            // 1299.
            for (var i = _tableStep; i <= _tableMax; i += _tableStep)
            {
                count++;
                var bullet = _path[i - 1];
                var bulletWind = _pathWind[i - 1];
                var currentDistance = i.ToString("0");
                var currentDrop = bullet.VClick.ToString("0");
                var currentWind = bullet.HClick.ToString("0");
                var currentWindDrop = bulletWind.HClick.ToString("0");
                var currentDeflection = bullet.HorizontalDeflectionClick.ToString("0");

                if (i == 0)
                {
                    if (i < WeaponState.Rifle.DropDownTableBeginRange)
                    {
                        currentDrop = "-";
                    }
                    currentWind = "-";
                    currentWindDrop = "-";
                    currentDeflection = "-";
                }

                // Deflection shows the value to one decimal, with its click count in brackets.
                var currentDeflectionText = string.Format("{0} ({1})", bullet.HorizontalDeflection.ToString("0.0"), currentDeflection);

                var dropText = "";
                // Without mapped vertical correction, the drop shows Drop times 100 with the
                // path's VClick, and SVD and SVU show dashes from 1000 on. With mapping, the
                // brackets hold a running count of 2, 4, 6 and so on taken from clickCount.
                if (WeaponState.Rifle.IsMapedVerticalCorrection == false)
                {
                    if (i > 999 && (_currentrifle == RiflesEnum.SVD || _currentrifle == RiflesEnum.SVU))
                    {
                        dropText = string.Format("{0} ({1})", "-", "-");
                    }
                    else
                    {
                        dropText = string.Format("{0} ({1})", (bullet.Drop * 100).ToString("0.0"), currentDrop);
                    }
                }
                else
                {
                    dropText = string.Format("{0} ({1})", (bullet.Drop * 100).ToString("0.0"), clickCount);
                    clickCount += CLICK_STEP;
                }

                // Both wind columns scale HorizontalOffset by 100; windDrop takes it from the wind
                // path, and wind from the plain path.
                var windText = string.Format("{0} ({1})", (bullet.HorizontalOffset * 100).ToString("0.0"), currentWind);

                var windDropText = string.Format("{0} ({1})", (bulletWind.HorizontalOffset * 100).ToString("0.0"), currentWindDrop);

              

                distance += currentDistance + "\n";
                drop += dropText + "\n";

                windDrop += windDropText + "\n";
                deflection += currentDeflectionText + "\n";
                wind += windText + "\n";
            }

            // Each column string fills one text field of the window script.
            _scriptDropTable.Content1.text = distance;
            _scriptDropTable.Content2.text = drop;

            _scriptDropTable.Content3.text = windDrop;
            _scriptDropTable.Content4.text = deflection;
            _scriptDropTable.Content5.text = wind;

        }
    }
}
