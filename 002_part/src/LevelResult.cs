/*
 * Scores a finished battle and records what follows from it when the result scene starts. Start
 * reads the shared Level state and counts dead targets. It builds the range, head, economy,
 * all-head, speed and level bonuses, scales most of them by the tracer and compass flags, and
 * divides them by the arcade modificator. It then updates the stored lifetime totals outside
 * arcade, the saved cartridges and the per-level win counts. Finally it shows the result window,
 * followed by the VoiteCounter window once its threshold is reached. Everything is read from Level
 * before OnDestroy or the OK button calls Level.Clear, so Start must run first.
 */
using UnityEngine;
using System;

public class LevelResult : PreferenceHelper
{
    /// <summary>
    /// Created in Start and kept so the VoiteWindow OK action can call Voite(true) later.
    /// </summary>
    private VoiteCounter _voiteCounter;
    /// <summary>
    /// Optional hook that receives the instantiated result window before its texts are set; when
    /// null it is skipped.
    /// </summary>
    public Action<GameObject> CallbackToCreator { get; set; }
    private int _rangeBonus;
    private int _headCount;
    private int _headBonus;
    private int _allPoints;
    private int _deadCount;
    private int _targetCount;
    private int _allHeadBonus;
    private int _bonusSpeed;
    private bool _isHappyEnd;
    private int _economBonus;
    private int _economBonusToHead;
    private int _addedCartridges;
    /// <summary>
    /// Level completion bonus, included in _allPoints and also shown on its own line in the result
    /// window.
    /// </summary>
    private int _forLevelPonts;

    /// <summary>
    /// Reference range: a kill at exactly this range earns the target's full Points. It is also the
    /// 100-point boundary in GetArcadeModificator.
    /// </summary>
    public const int RangeZero = 100;
    /// <summary>
    /// Divisors applied to arcade scores, chosen by level points in GetArcadeModificator.
    /// REALISTIC_MODIFICATOR of 1 leaves non-arcade scores unchanged. ARCADE_MODIFICATOR2 also
    /// serves as the minimum kill score.
    /// </summary>
    public const int ARCADE_MODIFICATOR1 = 6;
    public const int ARCADE_MODIFICATOR2 = 10;
    public const int ARCADE_MODIFICATOR3 = 15;
    public const int ARCADE_MODIFICATOR4 = 20;
    public const int ARCADE_MODIFICATOR5 = 25;
    public const int REALISTIC_MODIFICATOR = 1;
    /// <summary>
    /// Static, so the Awake increment runs once per process lifetime rather than once per result
    /// scene.
    /// </summary>
    private static bool _counter = false;

    /// <summary>
    /// Scales the target's Points by its range relative to rangeZero, truncates the result, and
    /// floors it at ARCADE_MODIFICATOR2. Example: Points 50 at Range 300 with rangeZero 100 gives
    /// 150; at Range 10 it gives 5, which is raised to 10.
    /// </summary>
    public static int GetKillPoint(float rangeZero, KilledSoldier killedSoldier)
    {
        int points = (int)(killedSoldier.TargetInfo.Points * (killedSoldier.TargetInfo.Range / rangeZero));
        if (points < ARCADE_MODIFICATOR2)
        {
            points = ARCADE_MODIFICATOR2;
        }
        return points;
    }

    /// <summary>
    /// Half of the GetKillPoint formula, floored at 5 instead of 10. Points 50 at Range 300 gives
    /// 75; at Range 10 it gives 2, which is raised to 5.
    /// </summary>
    public static int GetKillHeadPointBonus(float rangeZero, KilledSoldier killedSoldier)
    {
        int points = (int)(killedSoldier.TargetInfo.Points * (killedSoldier.TargetInfo.Range / rangeZero) * 0.5f);
        if (points < 5)
        {
            points = 5;
        }
        return points;
    }

    /// <summary>
    /// Returns 1 outside arcade. In arcade it picks a divisor from the level's points: up to 50
    /// gives 6, below 100 gives 10, below 150 gives 15, below 200 gives 20, and 200 and above gives
    /// 25. Example: 120 points gives 15, so a range bonus of 300 becomes 20.
    /// </summary>
    public static int GetArcadeModificator(int levelPonts)
    {
        if (!GameSettings.IsArcade)
        {
            return REALISTIC_MODIFICATOR;
        }
        //arcade
        if (levelPonts <= 50)
        {
            return ARCADE_MODIFICATOR1;
        }
        else
            if (levelPonts < RangeZero)
            {
                // 51-99
                return ARCADE_MODIFICATOR2;
            }
            else
                if (levelPonts < 150)
                {
                    return ARCADE_MODIFICATOR3;
                }
                else
                    if (levelPonts < 200)
                    {
                        // 151-199
                        return ARCADE_MODIFICATOR4;
                    }
                    else
                    {
                        return ARCADE_MODIFICATOR5;
                    }
    }

    /// <summary>
    /// Bumps the persisted VoiteCounter once per process unless IsVoite already returns true. Start
    /// later compares the loaded count against 5.
    /// </summary>
    void Awake()
    {
        if (!_counter)
        {
            var coounter = new VoiteCounter();
            if (!coounter.IsVoite())
            {
                coounter.VoiteCounterIncrement();
            }
            _counter = true;
        }
    }

    // Use this for initialization
    void Start()
    {
        // Decided before any scoring. The window itself opens only at the end of Start, after the
        // result window.
        bool isShowVoiteWindow = false;

        _voiteCounter = new VoiteCounter();
        if (!_voiteCounter.IsVoite())
        {
            var currentCounter = _voiteCounter.VoiteCounterLoad();
            // Five or more counted runs, without IsVoite set, trigger the window.
            if (currentCounter >= 5)
            {
                isShowVoiteWindow = true;
            }
        }

        // Divisor for every bonus below. It is 1 outside arcade, so only arcade scores shrink.
        var arcModificator = GetArcadeModificator(Level.Points);

        SceneHelper.LevelStarted();

        // True when the compass or the network marker was used; the "no compass"
        // bonuses apply when this is false.
        bool isCompassUsed = GameSettings.IsUseTargetDirectionsCompas || GameSettings.IsNetworkMarkerSet;
        GlobalResult globalResult = null;
        PlayerPrefsGlobalResult globalResultSaver = null;
        // globalResult and its saver exist only outside arcade; every later use of them sits under
        // the same non-arcade condition.
        if (!GameSettings.IsArcade)
        {
            // Loads the saved totals. A null result starts from a fresh object whose counters are
            // all zero.
            globalResultSaver = new PlayerPrefsGlobalResult();
            globalResult = globalResultSaver.Load();

            if (globalResult == null)
            {
                globalResult = new GlobalResult();
            }

            // Each int counter is raised back to 0 if its stored value is negative, before
            // anything is added to it.
            if (globalResult.AllBattles < 0)
            {
                globalResult.AllBattles = 0;
            }

            if (globalResult.HeadShots < 0)
            {
                globalResult.HeadShots = 0;
            }

            if (globalResult.Experience < 0)
            {
                globalResult.Experience = 0;
            }

            if (globalResult.WonBattles < 0)
            {
                globalResult.WonBattles = 0;
            }

            if (globalResult.AllShots < 0)
            {
                globalResult.AllShots = 0;
            }

            if (globalResult.TargetsDestroed < 0)
            {
                globalResult.TargetsDestroed = 0;
            }

            if (globalResult.HumanTargetsDestroed < 0)
            {
                globalResult.HumanTargetsDestroed = 0;
            }

            // Shots, the battle count and play time are added for every battle, won or lost.
            globalResult.AllShots += Level.ShotCount;
            globalResult.AllBattles += 1;
            globalResult.GameTime += Level.LevelTime;
        }

        _targetCount = Level.TargetsInfo.Count;
        _deadCount = 0;
        _rangeBonus = 0;
        _headCount = 0;
        _headBonus = 0;
        _economBonus = 0;
        int rangeZero = RangeZero;

        // Sum of 80% of Points, truncated per target, over the dead targets, in realistic mode
        // only. It is the base for both economy bonuses.
        int allEconomPoints = 0;

        // TargetsInfo keys are the target IDs copied into KilledSoldier.ID. Only entries marked
        // IsDead score.
        foreach (var item in Level.TargetsInfo)
        {
            if (item.Value.IsDead)
            {
                _deadCount++;
                var killedSoldier = new KilledSoldier();

                killedSoldier.ID = item.Key;
                killedSoldier.TargetInfo = item.Value;

                _rangeBonus += GetKillPoint(rangeZero, killedSoldier);

                if (!GameSettings.IsArcade)
                {

                    // A dead target whose Name is "NeckHead" or "Head" counts as a head kill and
                    // earns the extra half-rate bonus.
                    if (item.Value.Name == "NeckHead" || item.Value.Name == "Head")
                    {
                        _headCount++;
                        _headBonus += GetKillHeadPointBonus(rangeZero, killedSoldier);
                    }

                    allEconomPoints += (int)(item.Value.Points * 0.8f);
                }
            }
        }

        // The multipliers compound in order on the running totals, each result truncated. A range
        // bonus of 150 without tracers becomes 199 (150 + 49). Without the compass it becomes 244
        // (199 + 45). With the enemy sniper killed in a network game it becomes 287 (244 + 43).
        if (!GameSettings.IsArcade)
        {
            if (!Level.IsUseTracerBullets)
            {
                _rangeBonus += (int)(_rangeBonus * 0.33);
                _headBonus += (int)(_headBonus * 0.33);
            }

            if (!isCompassUsed)
            {
                _rangeBonus += (int)(_rangeBonus * 0.23);
                _headBonus += (int)(_headBonus * 0.23);
            }

            if (GameSettings.IsNetwork)
            {
                if (Level.IsEnemySniperKilled)
                {
                    _rangeBonus += (int)(_rangeBonus * 0.18);
                    _headBonus += (int)(_headBonus * 0.18);
                }
            }

        }

        // Integer division. In arcade this is the only scaling kill points get: 4 kills worth 10
        // each (40) divided by 6 leaves 6.
        _rangeBonus /= arcModificator;
        _headBonus /= arcModificator;

        if (!GameSettings.IsArcade)
        {
            globalResult.TargetsDestroed += _deadCount;
            globalResult.HeadShots += _headCount;
        }

        if (GameSettings.IsNetwork)
        {
            // globalResult exists only outside arcade, like the other counts it keeps.
            if (Level.IsEnemySniperKilled && !GameSettings.IsArcade)
            {
                globalResult.HumanTargetsDestroed += 1;
            }
            // A network win needs the player's sniper alive and the enemy sniper killed, whatever
            // happened to other targets.
            _isHappyEnd = !Level.IsSniperKilled && Level.IsEnemySniperKilled;
        }
        else if (Level.IsHappyEndOnlyOneKill)
        {
            // Levels flagged IsHappyEndOnlyOneKill need only one kill and a living sniper. Time
            // expiry and leaving the battle do not count against the player there.
            _isHappyEnd = !Level.IsSniperKilled && _deadCount > 0;
        }
        else
        {
            _isHappyEnd = !Level.IsSniperKilled && !Level.IsLevelTimeExpired && !Level.IsExitFromBattle && _deadCount > 0 ;
        }

        if (!GameSettings.IsArcade)
        {
            if (_isHappyEnd)
            {
                globalResult.WonBattles += 1;

                // Double economy points are paid only when every target is a head kill and the
                // shot count equals the target count, meaning one shot per target. An empty target
                // list gives 0.
                _economBonusToHead = _targetCount > 0 && _targetCount == _headCount && _targetCount == Level.ShotCount ? allEconomPoints * 2 : 0;

                if (!GameSettings.IsArcade)
                {
                    if (!Level.IsUseTracerBullets)
                    {
                        _economBonusToHead += (int)(_economBonusToHead * 0.33);
                    }

                }

                if (!GameSettings.IsArcade)
                {

                    if (!isCompassUsed)
                    {
                        _economBonusToHead += (int)(_economBonusToHead * 0.4);
                    }
                }

                // The plain economy bonus is computed only when the head variant is 0. So at most
                // one of the two is non-zero, and the result window shows that one.
                if (_economBonusToHead == 0)
                {
                    // One shot per target, without the all-head condition, pays the economy points
                    // once.
                    _economBonus = _targetCount > 0 && _targetCount == Level.ShotCount ? allEconomPoints : 0;

                    if (!GameSettings.IsArcade)
                    {
                        if (!Level.IsUseTracerBullets)
                        {
                            _economBonus += (int)(_economBonus * 0.33);
                        }

                    }
                    if (!GameSettings.IsArcade)
                    {

                        if (!isCompassUsed)
                        {
                            _economBonus += (int)(_economBonus * 0.4);
                        }
                    }

                    _economBonus /= arcModificator;
                }

                _economBonusToHead /= arcModificator;

            }

            // All-head bonus: a third of the level points plus a sixth of the already scaled range
            // bonus, both integer divisions. Example: 90 points and a range bonus of 120 give 30 +
            // 20 = 50. That becomes 66 without tracers and 81 without the compass.
            if ((_isHappyEnd || Level.IsHappyEndOnlyOneKill) && _targetCount > 0 && _targetCount == _headCount)
            {
                _allHeadBonus = Level.Points / 3 + _rangeBonus / 6;

                if (!GameSettings.IsArcade)
                {
                    if (!Level.IsUseTracerBullets)
                    {
                        _allHeadBonus += (int)(_allHeadBonus * 0.33);
                    }

                }

                if (!GameSettings.IsArcade)
                {

                    if (!isCompassUsed)
                    {
                        _allHeadBonus += (int)(_allHeadBonus * 0.23);
                    }
                }

                _allHeadBonus /= arcModificator;
            }

            // The speed bonus applies to ordinary levels only: target count times level points,
            // divided by 5. Five targets on a 90-point level give 90, then 126 without tracers,
            // then 151 without the compass.
            if (!Level.IsHappyEndOnlyOneKill && _isHappyEnd)
            {
                // Whole minutes of the battle, so up to 3:59 qualifies.
                if ((int)Level.LevelTime.TotalMinutes <= 3)
                {
                    _bonusSpeed = Level.TargetsInfo.Count * Level.Points / 5;

                    if (!GameSettings.IsArcade)
                    {
                        if (!Level.IsUseTracerBullets)
                        {
                            _bonusSpeed += (int)(_bonusSpeed * 0.4);
                        }

                    }

                    if (!GameSettings.IsArcade)
                    {

                        if (!isCompassUsed)
                        {
                            _bonusSpeed += (int)(_bonusSpeed * 0.2);
                        }
                    }
                    _bonusSpeed /= arcModificator;
                }
            }
        }


        if (!GameSettings.IsArcade)
        {
            // Bonuses whose conditions failed in this battle keep their field default of 0. Start
            // runs once per component.
            _allPoints = _headBonus + _rangeBonus + _bonusSpeed + _allHeadBonus + _economBonus + _economBonusToHead;

            // Level completion pays the level Points when tracers were used, or 1.5 times them
            // without tracers. Another 0.6 times is added without the compass. Example: 90 points
            // without either gives 135 + 54 = 189.
            _forLevelPonts = 0;

            if (_isHappyEnd && !GameSettings.IsArcade && Level.IsUseTracerBullets)
            {
                _forLevelPonts += Level.Points;
            }
            else
            {
                if (_isHappyEnd && !GameSettings.IsArcade && !Level.IsUseTracerBullets)
                {
                    _forLevelPonts += (int)(Level.Points * 1.5);
                }
                else
                    if (_isHappyEnd && GameSettings.IsArcade)
                    {
                        _forLevelPonts += Level.Points / ARCADE_MODIFICATOR2;
                    }
            }

            if (_isHappyEnd && !GameSettings.IsArcade)
            {

                if (!isCompassUsed)
                {
                    _forLevelPonts += (int)(Level.Points * 0.6);
                }
            }

            _allPoints += _forLevelPonts;

            // Experience only grows. A total of zero skips both the stored total and
            // UpdateExperience.
            if (_allPoints > 0)
            {
                globalResult.Experience += _allPoints;
                UpdateExperience(_allPoints);
            }
        }

        // Saved only outside arcade, because only there were globalResult and globalResultSaver
        // created.
        if (!GameSettings.IsArcade)
        {
            globalResultSaver.Save(globalResult);
        }

        var ammoSaver = new PlayerPrefsAmmo();
        CartridgeAmmo ammo = ammoSaver.Load("СartridgeAmmo");
        var currentCartridges = ammoSaver.GetCurrentWeaponCartidges(ammo);

        // Cartridges used beyond the level's allotment come out of the stored supply. An allotment
        // of 10 with 13 shots leaves -3, so 20 stored cartridges become 17. The count is clamped
        // at 0 before any reward is added.
        int levelCartridgesLeft = Level.CartridgeOnLevel - Level.ShotCount;
        int cartridgeCount = currentCartridges;

        if (levelCartridgesLeft < 0)
        {
            cartridgeCount += levelCartridgesLeft;
        }

        if (cartridgeCount < 0)
        {
            cartridgeCount = 0;
        }
        _addedCartridges = 0;

        if (_isHappyEnd)
        {
            //becouse of player killed all soldiers
            _addedCartridges = ammoSaver.GetHappyCartidges(ammo);
        }

        cartridgeCount += _addedCartridges;

        // Load and Save use the same literal key, so a change to one must be mirrored in the
        // other.
        ammoSaver.SetCurrentWeaponCartidges(ammo, cartridgeCount);

        ammoSaver.Save("СartridgeAmmo", ammo);

        if (!GameSettings.IsArcade && _isHappyEnd)
        {
            LevelsPrefs levelsPrefs = new LevelsPrefs();
            levelsPrefs.Load();

            // The win counter is bumped only for level names already present in the loaded prefs.
            // SaveLastHappend records the name either way.
            if (levelsPrefs.Levels.ContainsKey(Level.LevelName))
            {
                levelsPrefs.Levels[Level.LevelName] += 1;
                levelsPrefs.Save();
            }

            levelsPrefs.SaveLastHappend(Level.LevelName);
        }
        // Built after every counter is final, because the window text reads the fields set above.
        ResultWindow();

        if (isShowVoiteWindow)
        {
            VoiteWindow();
        }

    }

    // Update is called once per frame
    void Update()
    {
        // Escape returns to the same scene the result window's OK button chooses for the current
        // mode.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (GameSettings.IsNetwork)
            {
                SceneHelper.LoadLevel("Multiplayer");
            }
            else
            {
                if (GameSettings.IsArcade)
                {
                    SceneHelper.LoadLevel("SelectBattle");
                }
                else
                {
                    SceneHelper.LoadLevel("Battle");
                }
            }
        }
    }

    /// <summary>
    /// Resets the shared Level state when this component is destroyed. Start must have read
    /// everything it needs from Level before that.
    /// </summary>
    void OnDestroy()
    {
        Level.Clear();
    }

    /// <summary>
    /// Shows a two-button message from the Messages/Message prefab, and shows nothing if the prefab
    /// does not load. OK opens a fixed address and calls Voite(true); Awake and Start skip the
    /// counter logic once IsVoite returns true. Cancel does nothing.
    /// </summary>
    void VoiteWindow()
    {
        GameObject wnd = Resources.Load("Messages/Message") as GameObject;

        if (wnd != null)
        {
            var messageWnd = Instantiate(wnd).GetComponent<MessageWND>();
            messageWnd.Capiton.text = LocalizationManager.Instance.LocalizationCollection.String3;
            messageWnd.Content.text = LocalizationManager.Instance.LocalizationCollection.String190;
            messageWnd.OkButton.text = LocalizationManager.Instance.LocalizationCollection.String4;
            messageWnd.CancelButton.text = LocalizationManager.Instance.LocalizationCollection.String5;
            messageWnd.ActionCancel = new Action(() => { }); //nothing
            messageWnd.ActionOk = new Action(
                () =>
                {
                    Application.OpenURL("http://play.google.com/store/apps/details?id=com.example.SniperWar");
                    _voiteCounter.Voite(true);
                });
        }
    }

    /// <summary>
    /// Composes the result text line by line from the fields Start filled. It then shows the text
    /// in the Messages/ResultMessage prefab, with a caption chosen by network mode and outcome.
    /// Realistic mode lists each bonus with its count; arcade lists only the kill count and any
    /// cartridge reward.
    /// </summary>
    void ResultWindow()
    {
        //отображение окна результата
        string value = "";

        if (!_isHappyEnd)
        {

            // A failed battle names its cause. Time expiry takes precedence over the sniper being
            // killed, and a level can replace the expiry text with AlternateFailedLevelResult.
            // Other losses add no line.
            if (Level.IsLevelTimeExpired)
            {
                if (string.IsNullOrEmpty(Level.AlternateFailedLevelResult))
                {
                    value += LocalizationManager.Instance.LocalizationCollection.String69 + "\n";
                }
                else
                {
                    value += Level.AlternateFailedLevelResult + "\n";
                }

            }
            else if(Level.IsSniperKilled)
            {
                value += LocalizationManager.Instance.LocalizationCollection.String70 + "\n";
            }
        }

        if (!GameSettings.IsArcade)
        {
            value += LocalizationManager.Instance.LocalizationCollection.String71 + ": " + _rangeBonus + " (" + _deadCount + ")\n";

            if (GameSettings.IsNetwork)
            {
                if (Level.IsEnemySniperKilled)
                {
                    value += LocalizationManager.Instance.LocalizationCollection.String218 + " 1" + "\n";
                }
            }

            if (_headCount > 0)
            {
                value += LocalizationManager.Instance.LocalizationCollection.String72 + ": " + _headBonus + " (" + _headCount + ")\n";
                // The all-head line appears only when every target was a head kill and the bonus
                // is positive.
                if (_targetCount == _headCount)
                {
                    if (_allHeadBonus > 0)
                    {
                        value += LocalizationManager.Instance.LocalizationCollection.String73 + ": " + _allHeadBonus + "\n";
                    }
                }
            }

            if (_isHappyEnd)
            {
                if (_bonusSpeed > 0)
                {
                    value += LocalizationManager.Instance.LocalizationCollection.String76 + ": " + _bonusSpeed + "\n";
                }

                // Only one economy line is shown, matching Start, where the plain bonus is
                // computed only when the head variant is 0.
                if (_economBonusToHead > 0)
                {
                    value += LocalizationManager.Instance.LocalizationCollection.String85 + ": " + _economBonusToHead + "\n";
                }
                else if (_economBonus > 0)
                {
                    value += LocalizationManager.Instance.LocalizationCollection.String84 + ": " + _economBonus + "\n";
                }

                value += LocalizationManager.Instance.LocalizationCollection.String74 + ": " + _forLevelPonts + "\n";
            }

            value += LocalizationManager.Instance.LocalizationCollection.String75 + ": " + _allPoints + "\n";

            if (_isHappyEnd && _addedCartridges > 0)
            {
                value += "\n";
                value += LocalizationManager.Instance.LocalizationCollection.String101 + ": " + _addedCartridges + " " + LocalizationManager.Instance.LocalizationCollection.String98 + "\n";
            }
        }
        else
        {
            value += LocalizationManager.Instance.LocalizationCollection.String71 + ": " + _deadCount + "\n";

            if (_isHappyEnd && _addedCartridges > 0)
            {
                value += "\n";
                value += LocalizationManager.Instance.LocalizationCollection.String101 + ": " + _addedCartridges + " " + LocalizationManager.Instance.LocalizationCollection.String98 + "\n";
            }
        }

        GameObject wnd = Resources.Load("Messages/ResultMessage") as GameObject;

        if (wnd != null)
        {
            var window = Instantiate(wnd);
            // The creator gets the window before its caption and content are filled in.
            if (CallbackToCreator != null)
            {
                CallbackToCreator(window);
            }
            var result = window.GetComponent<MessageWND>();
            if (GameSettings.IsNetwork)
            {
                if (_isHappyEnd)
                {
                    result.Capiton.text = LocalizationManager.Instance.LocalizationCollection.String219;
                }
                else
                {
                    result.Capiton.text = LocalizationManager.Instance.LocalizationCollection.String220;
                }

            }
            else
            {
                if (_isHappyEnd)
                {
                    result.Capiton.text = LocalizationManager.Instance.LocalizationCollection.String68;
                }
                else
                {
                    result.Capiton.text = LocalizationManager.Instance.LocalizationCollection.String67;
                }

            }

            result.Content.text = value;
            result.OkButton.text = "Ок";
            // OK clears Level before loading the next scene, using the same per-mode scene choice
            // as Update.
            result.ActionOk = new Action(
               () =>
               {
                   Level.Clear();
                   if (GameSettings.IsNetwork)
                   {
                       SceneHelper.LoadLevel("Multiplayer");
                   }
                   else
                   {
                       if (GameSettings.IsArcade)
                       {
                           SceneHelper.LoadLevel("SelectBattle");
                       }
                       else
                       {
                           SceneHelper.LoadLevel("Battle");
                       }
                   }
               }
        );

        }
    }
}
