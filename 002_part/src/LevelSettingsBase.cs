/*
 * Holds one level's settings and drives its round. Awake builds the floating info text and shows
 * the cartridge message. Start resets the static Level state and copies these settings into it.
 * Update then runs the round: it checks ammo, the level timer and kill messages, and once an end
 * flag is set it counts down and records the elapsed time. In single-player that countdown also
 * loads the results scene. PrepareGui must run before the first timer check, or the level counts
 * as expired at once. The SetRandom methods give out spawn positions and keep a used list for each
 * soldier type.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;

public partial class LevelSettingsBase : MonoBehaviour
{
    #region Fields

    /// <summary>
    /// Copied into Level at Start; outside arcade and network play, Update uses it to show a
    /// one-time message after the first soldier dies.
    /// </summary>
    [SerializeField]
    private bool _isHappyEndOnlyOneKill;

    [SerializeField]
    private int _points;

    [SerializeField]
    private int _resurrectionStandingCount;

    [SerializeField]
    private int _resurrectionCroachCount;

    [SerializeField]
    private int _resurrectionSniperSoldierCount;

    /// <summary>
    /// Shown in the Awake message, copied into Level, and handed to DistributeCartridgies in
    /// single-player only.
    /// </summary>
    [SerializeField]
    private int _cartridgeOnLevel = 5;

    /// <summary>
    /// Each runtime counter goes up by one whenever the matching SetRandom method places a soldier;
    /// nothing in this class resets it.
    /// </summary>
    private int _currentResurrectionStandingCount;
    private int _currentResurrectionCroachCount;
    private int _currentResurrectionSniperSoldierCount;

    /// <summary>
    /// Distance in world units; IsDetectSniper counts a position only when the camera is strictly
    /// closer than this.
    /// </summary>
    [SerializeField]
    private float _rangeForDetectSniper = 2;

    private bool _isShowTime = true;

    /// <summary>
    /// Start of the level, set by PrepareGui; Update subtracts it from DateTime.Now for both the
    /// remaining time and Level.LevelTime.
    /// </summary>
    private DateTime _time;

    /// <summary>
    /// The first timer check waits 0.5 s; each later check re-arms it to 0.01 s while time remains.
    /// After expiry it is not re-armed, so the checks stop.
    /// </summary>
    protected float _guiDelay = 0.5f;

    /// <summary>
    /// Read as minutes by PrepareGui, so 2.5 gives a limit of 2 min 30 s.
    /// </summary>
    [SerializeField]
    private float _levelExpiredTime;

    private TimeSpan _levelEndTime;

    /// <summary>
    /// Countdown to the end of the level. While it is positive, Update does nothing else; Stop sets
    /// 0.2 s, OutOfAmmo sets 4 s and the end flags set 2 s.
    /// </summary>
    protected float _delayBeforeShowResult;
    [SerializeField]
    private Color _levelColor = Color.green;

    private Text _infoText;

    private Animation _infoTextAnimation;

    private GameObject _text;

    protected const float DELAY_BEFORE_SHOW_RESULT = 2f;

    /// <summary>
    /// Makes sure the one-kill mission message is shown only once per level.
    /// </summary>
    private bool _isMissionHappendMessage;

    /// <summary>
    /// Divisor from LevelResult for the shown kill points; integer division truncates, so 250 with
    /// a divisor of 3 shows +83.
    /// </summary>
    private int _arcadeModificator;

    protected Camera _mainCamera;
    #endregion

    #region Properties
    public Color LevelColor
    {
        get { return _levelColor; }
        set { _levelColor = value; }
    }

    public int CartridgeOnLevel
    {
        get { return _cartridgeOnLevel; }
        set { _cartridgeOnLevel = value; }
    }

    public bool IsHappyEndOnlyOneKill
    {
        get { return _isHappyEndOnlyOneKill; }
        set { _isHappyEndOnlyOneKill = value; }
    }

    public List<Vector3> RandomStandingEnemyPositions
    {
        get { return _randomStandingEnemyPositions; }
        set { _randomStandingEnemyPositions = value; }
    }

    public List<Vector3> RandomCroachEnemyPositions
    {
        get { return _randomCroachEnemyPositions; }
        set { _randomCroachEnemyPositions = value; }
    }

    public List<Vector3> RandomSniperSoldierPositions
    {
        get { return _randomSniperSoldierPositions; }
        set { _randomSniperSoldierPositions = value; }
    }

    public List<Vector3> DetectedSniperPositions
    {
        get { return _detectedSniperPositions; }
        set { _detectedSniperPositions = value; }
    }

    public float RangeForDetectSniper
    {
        get { return _rangeForDetectSniper; }
        set { _rangeForDetectSniper = value; }
    }

    protected bool IsShowTime
    {
        get { return _isShowTime; }
        set { _isShowTime = value; }
    }

    public float LevelExpiredTime
    {
        get { return _levelExpiredTime; }
        set { _levelExpiredTime = value; }
    }

    /// <summary>
    /// Positions already handed out in the current cycle; each list is cleared once it holds as
    /// many entries as its pool.
    /// </summary>
    protected List<Vector3> _usedStandingEnemyPositions = new List<Vector3>();
    protected List<Vector3> _usedCrachEnemyPositions = new List<Vector3>();
    protected List<Vector3> _usedSniperSoldierPositions = new List<Vector3>();

    public int CurrentResurrectionStandingCount
    {
        get { return _currentResurrectionStandingCount; }
        set { _currentResurrectionStandingCount = value; }
    }

    public int CurrentResurrectionSniperSoldierCount
    {
        get { return _currentResurrectionSniperSoldierCount; }
        set { _currentResurrectionSniperSoldierCount = value; }
    }

    public int CurrentResurrectionCroachCount
    {
        get { return _currentResurrectionCroachCount; }
        set { _currentResurrectionCroachCount = value; }
    }

    public int ResurrectionStandingCount
    {
        get { return _resurrectionStandingCount; }
        set { _resurrectionStandingCount = value; }
    }

    public int ResurrectionCroachCount
    {
        get { return _resurrectionCroachCount; }
        set { _resurrectionCroachCount = value; }
    }

    public int ResurrectionSniperSoldierCount
    {
        get { return _resurrectionSniperSoldierCount; }
        set { _resurrectionSniperSoldierCount = value; }
    }

    #endregion

    #region Methods
    /// <summary>
    /// Must run before Update's first timer check. Otherwise _levelEndTime stays zero and the level
    /// counts as expired at once.
    /// </summary>
    protected void PrepareGui()
    {
        _time = DateTime.Now;
        _levelEndTime = TimeSpan.FromMinutes(LevelExpiredTime);
    }

    /// <summary>
    /// Creates the info text before StartText uses it, then shows "+N" followed by the localized
    /// cartridge string.
    /// </summary>
    protected virtual void Awake()
    {
        InitTextComponent();
        _arcadeModificator = LevelResult.GetArcadeModificator(Points);
        StartText("+" + CartridgeOnLevel.ToString("0") + " " + LocalizationManager.Instance.LocalizationCollection.String98, new Color(0.73f, 1f, 0.1f, 1f));
    }

    /// <summary>
    /// Replaces any earlier text object with a new copy of the prefab. It is parented to the
    /// networked player's CharacterController when one is given, otherwise to the object tagged
    /// Player. If neither is found, it falls back to the first Terrain in the scene.
    /// </summary>
    public void InitTextComponent(FirstPersonSniper fps = null)
    {
        if (_text != null)
        {
            Destroy(_text);
            _text = null;
        }

        GameObject prefab = Resources.Load("Prefabs/InfoTextUI") as GameObject;
        _text = null;
        _text = Instantiate(prefab);
        if (_text != null)
        {
            _infoText = _text.GetComponentInChildren<Text>();
            _infoTextAnimation = _text.GetComponentInChildren<Animation>();
            _text.name = "InfoText";

            if (GameSettings.IsNetwork && fps != null)
            {
                CharacterController characterController = fps.GetComponentInChildren<CharacterController>();

                if (characterController == null)
                {
                    _text.transform.parent = FindObjectOfType<Terrain>().transform;
                    // The early return only skips the assignment below, because the Terrain parent
                    // is already set.
                    return;
                }

                _text.transform.parent = characterController.transform;
            }
            else
            {
                GameObject fpsController = GameObject.FindGameObjectWithTag("Player");
                if (fpsController == null)
                {
                    _text.transform.parent = FindObjectOfType<Terrain>().transform;
                    return;

                }
                _text.transform.parent = fpsController.transform;
            }
        }
    }
    /// <summary>
    /// Level.Clear runs first so values from an earlier level are gone before this level's settings
    /// are copied in.
    /// </summary>
    protected virtual void Start()
    {
        _mainCamera = Camera.main;

        Level.Clear();
        IsShowTime = GameSettings.IsShowTime;

        Level.Points = Points;
        Level.IsHappyEndOnlyOneKill = IsHappyEndOnlyOneKill;
        Level.CartridgeOnLevel = CartridgeOnLevel;
        Level.IsUseTracerBullets = GameSettings.IsUseTracerBullets;
        Level.LevelName = SceneManager.GetActiveScene().name;

        if (!GameSettings.IsNetwork)
        {
            DistributeCartridgies(CartridgeOnLevel);
        }
        else
        {
            Level.IsNetworkWasLoaded = true;
        }

        SceneHelper.LevelStarted();
    }

    /// <summary>
    /// Creates the text object if it is missing, lifts it 5 units above its parent, and then sets
    /// the message. The animation plays only when both the Text and the Animation components were
    /// found.
    /// </summary>
    public void StartText(string text, Color color, bool isInit = false)
    {
        if (_text == null)
        {
            InitTextComponent();
        }
        _text.transform.localPosition = new Vector3(0, 5, 0);
        if (_infoText != null)
        {
            _infoText.text = text;
            _infoText.color = color;
            if (_infoTextAnimation != null)
            {
                _infoTextAnimation.Play("InfoTextAnimation");
            }
        }
    }

    /// <summary>
    /// Ends the level early; Update waits about 0.2 s before recording the time and, in
    /// single-player, loading the results.
    /// </summary>
    public void Stop()
    {
        _delayBeforeShowResult = 0.2f;
    }

    protected virtual void Update()
    {
        // While a countdown runs, each frame subtracts its time and returns. When it reaches zero,
        // the elapsed time is stored, and only single-player loads the BattleResult scene.
        if (_delayBeforeShowResult > 0)
        {
            _delayBeforeShowResult -= Time.deltaTime;
            if (_delayBeforeShowResult <= 0)
            {
                Level.LevelTime = DateTime.Now - _time;
                if (!GameSettings.IsNetwork)
                {
                    SceneHelper.LoadLevel("BattleResult");
                }
            }

            return;
        }

        // The timer, ammo and message checks run only while no end flag is set; once one is set,
        // the else branch starts the 2 s countdown.
        if (!(Level.IsSniperKilled || Level.IsLevelTimeExpired || Level.IsExitFromBattle))
        {
            if (_guiDelay > 0)
            {
                _guiDelay -= Time.deltaTime;
                if (_guiDelay <= 0)
                {
                    // Remaining time is the limit minus the time elapsed since PrepareGui; with a
                    // 3 min limit and 3 min 1 s elapsed, it takes the expiry branch.
                    if (_levelEndTime - (DateTime.Now - _time) > TimeSpan.Zero)
                    {
                        _guiDelay = 0.01f;
                        // Running out of ammo ends the level before any kill message can appear.
                        if (WeaponState.RifleState == RifleState.OutOfAmmo)
                        {
                            OutOfAmmo();
                            return;
                        }

                        // Only outside arcade and network play, and only when no other info text
                        // is showing, so it cannot cover the kill message.
                        if (!(GameSettings.IsArcade || GameSettings.IsNetwork) && (Level.IsHappyEndOnlyOneKill && Level.IsOneSoldierIsDead && !_isMissionHappendMessage && !Level.IsShowInfoText))
                        {
                            _isMissionHappendMessage = true;
                            Level.IsShowInfoText = true;
                            StartText(LocalizationManager.Instance.LocalizationCollection.String99, new Color(0.73f, 1f, 0.1f, 1f), true);
                            return;
                        }
                        // Clearing IsOneSoldierIsDead makes each kill show its points message
                        // once; kill points use LevelResult.RangeZero.
                        if (!GameSettings.IsArcade && !GameSettings.IsNetwork && Level.IsOneSoldierIsDead)
                        {
                            if (Level.KilledSoldier.TargetInfo != null && !Level.IsShowInfoText)
                            {
                                Level.IsShowInfoText = true;
                                Level.IsOneSoldierIsDead = false;

                                int killPoints = LevelResult.GetKillPoint(LevelResult.RangeZero, Level.KilledSoldier);
                                killPoints = killPoints / _arcadeModificator;
                                StartText("+" + killPoints.ToString("0") + " " + LocalizationManager.Instance.LocalizationCollection.String100, new Color(0.73f, 1f, 0.1f, 1f), true);
                                return;
                            }
                        }
                    }
                    else
                    {
                        LevelTimeExpired();
                        return;
                    }
                }
            }
        }
        else
        {
            if (_delayBeforeShowResult <= 0)
            {
                _delayBeforeShowResult = DELAY_BEFORE_SHOW_RESULT;
            }
        }
    }

    /// <summary>
    /// Only sets the flag; the next Update takes the else branch and starts the 2 s countdown.
    /// </summary>
    protected virtual void LevelTimeExpired()
    {
        Level.IsLevelTimeExpired = true;
    }

    /// <summary>
    /// Sets a 4 s countdown directly, so the end runs on this value rather than 2 s. It sets the
    /// expired flag with its own failure text so the results screen can show the reason.
    /// </summary>
    protected virtual void OutOfAmmo()
    {
        _delayBeforeShowResult = 4f;
        Level.AlternateFailedLevelResult = LocalizationManager.Instance.LocalizationCollection.String97;
        Level.IsLevelTimeExpired = true;
    }

    public int Points
    {
        get { return _points; }
        set { _points = value; }
    }

    /// <summary>
    /// Picks a random standing position that is not yet used in this cycle. With a pool of A, B, C,
    /// three calls use all three in a random order, and the fourth call clears the used list and
    /// starts again. An empty pool makes Random.Range(0, 0) return 0, so no position is set and the
    /// counter stays the same.
    /// </summary>
    public void SetRandomSoldierPosition(Transform soldier)
    {
        if (_usedStandingEnemyPositions.Count == RandomStandingEnemyPositions.Count)
        {
            _usedStandingEnemyPositions.Clear();
        }

        List<Vector3> randomPositions = RandomStandingEnemyPositions;

        if (_usedStandingEnemyPositions.Count > 0)
        {
            randomPositions = new List<Vector3>();
            for (int i = 0; i < RandomStandingEnemyPositions.Count; i++)
            {
                Vector3 position = RandomStandingEnemyPositions[i];

                bool isAdd = true;
                for (int j = 0; j < _usedStandingEnemyPositions.Count; j++)
                {
                    Vector3 usedPosition = _usedStandingEnemyPositions[j];

                    // Unity's Vector3 == treats vectors closer than about 1e-5 as equal.
                    if (position == usedPosition)
                    {
                        isAdd = false;
                        break;
                    }
                }

                if (isAdd)
                {
                    randomPositions.Add(position);
                }
            }

        }

        int randInt = UnityEngine.Random.Range(0, randomPositions.Count);
        if (randInt < randomPositions.Count)
        {
            _usedStandingEnemyPositions.Add(randomPositions[randInt]);
            soldier.localPosition = randomPositions[randInt];
            CurrentResurrectionStandingCount++;
        }
    }

    /// <summary>
    /// Same no-repeat cycle as SetRandomSoldierPosition, using the crouch pool and its own used
    /// list and counter.
    /// </summary>
    public void SetRandomCroachSoldierPosition(Transform soldier)
    {
        if (_usedCrachEnemyPositions.Count == RandomCroachEnemyPositions.Count)
        {
            _usedCrachEnemyPositions.Clear();
        }

        List<Vector3> randomPositions = RandomCroachEnemyPositions;

        if (_usedCrachEnemyPositions.Count > 0)
        {
            randomPositions = new List<Vector3>();
            for (int i = 0; i < RandomCroachEnemyPositions.Count; i++)
            {
                Vector3 position = RandomCroachEnemyPositions[i];

                bool isAdd = true;
                for (int j = 0; j < _usedCrachEnemyPositions.Count; j++)
                {
                    Vector3 usedPosition = _usedCrachEnemyPositions[j];

                    if (position == usedPosition)
                    {
                        isAdd = false;
                        break;
                    }
                }

                if (isAdd)
                {
                    randomPositions.Add(position);
                }
            }

        }

        int randInt = UnityEngine.Random.Range(0, randomPositions.Count);
        if (randInt < randomPositions.Count)
        {
            _usedCrachEnemyPositions.Add(randomPositions[randInt]);
            soldier.localPosition = randomPositions[randInt];
            CurrentResurrectionCroachCount++;
        }
    }

    /// <summary>
    /// Same no-repeat cycle, using the sniper pool, its used list and the sniper counter.
    /// </summary>
    protected void SetRandomSniperSoldierPosition(Transform soldier)
    {
        if (_usedSniperSoldierPositions.Count == RandomSniperSoldierPositions.Count)
        {
            _usedSniperSoldierPositions.Clear();
        }

        List<Vector3> randomPositions = RandomSniperSoldierPositions;

        if (_usedSniperSoldierPositions.Count > 0)
        {
            randomPositions = new List<Vector3>();
            for (int i = 0; i < RandomSniperSoldierPositions.Count; i++)
            {
                Vector3 position = RandomSniperSoldierPositions[i];

                bool isAdd = true;
                for (int j = 0; j < _usedSniperSoldierPositions.Count; j++)
                {
                    Vector3 usedPosition = _usedSniperSoldierPositions[j];

                    if (position == usedPosition)
                    {
                        isAdd = false;
                        break;
                    }
                }

                if (isAdd)
                {
                    randomPositions.Add(position);
                }
            }

        }

        int randInt = UnityEngine.Random.Range(0, randomPositions.Count);
        if (randInt < randomPositions.Count)
        {
            _usedSniperSoldierPositions.Add(randomPositions[randInt]);
            soldier.localPosition = randomPositions[randInt];
            CurrentResurrectionSniperSoldierCount++;
        }
    }

    /// <summary>
    /// Returns true as soon as the camera is within range of any detected position, and false when
    /// the list is empty. It needs _mainCamera, so it must run after Start.
    /// </summary>
    protected bool IsDetectSniper()
    {
        for (int i = 0; i < DetectedSniperPositions.Count; i++)
        {
            Vector3 sniper = DetectedSniperPositions[i];

            if (RangeForDetectSniper > (_mainCamera.transform.position - sniper).magnitude)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Writes shared weapon conditions and creates them if they are missing. The float ranges
    /// include both ends, but the integer Time range excludes its maximum, so this gives 9 to 19.
    /// </summary>
    protected void SetRandomEnvironment()
    {
        if (WeaponState.Environment == null)
        {
            WeaponState.Environment = new BaseEnvironment();
        }

        WeaponState.Environment.Alt = UnityEngine.Random.Range(720f, 765f);
        WeaponState.Environment.Temp = UnityEngine.Random.Range(18f, 28f);
        WeaponState.Environment.Psi = UnityEngine.Random.Range(40f, 90f);
        WeaponState.Environment.Time = UnityEngine.Random.Range(9, 20);
    }

    /// <summary>
    /// The same, with caller-set bounds; with the default bounds, Time falls between 9 and 20, one
    /// hour wider than the overload above.
    /// </summary>
    protected void SetRandomEnvironment(float altMin, float altMax, float tempMin, float tempMax, float psiMin, float psiMax, int minTime = 9, int maxTime = 21)
    {
        if (WeaponState.Environment == null)
        {
            WeaponState.Environment = new BaseEnvironment();
        }

        WeaponState.Environment.Alt = UnityEngine.Random.Range(altMin, altMax);
        WeaponState.Environment.Temp = UnityEngine.Random.Range(tempMin, tempMax);
        WeaponState.Environment.Psi = UnityEngine.Random.Range(psiMin, psiMax);
        WeaponState.Environment.Time = UnityEngine.Random.Range(minTime, maxTime);
    }
    #endregion
}
