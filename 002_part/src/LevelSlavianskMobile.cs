/*
 * Picks a random subset of the scene's tagged enemy soldiers to keep and hides the rest. On a
 * repeating timer it then checks whether the level is won and whether the kept enemies should
 * start or stop shooting. Start fills _enemies and _targetCount once. Update counts down
 * _delayVerify and, at each expiry, reads the shared Level state (TargetsInfo, shot flags, shot
 * count) and the weapon's walk mode to compute a new fire state. A shot flag is consumed here and
 * causes a follow-up check one second later, tracked by _isAfterDelayShot or
 * _isAfterDelaySilenceShot. A change of fire state is sent to every unhit enemy as a SendFire
 * message.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class LevelSlavianskMobile : LevelSettingsBase
{
    /// <summary>
    /// Enemies kept active by Start; every fire decision walks this list in the order the tag
    /// search returned them, and nothing adds to or removes from it after Start.
    /// </summary>
    private List<Transform> _enemies = new List<Transform>();

    /// <summary>
    /// Detection radius used while the weapon state is Crouch, compared against the main camera's
    /// distance to an enemy with no TargetsInfo entry.
    /// </summary>
    [SerializeField] private float _croachDetectFire = 500;
    public float WalkDetectFire
    {
        get { return _walkDetectFire; }
        set { _walkDetectFire = value; }
    }
    public float CroachDetectFire
    {
        get { return _croachDetectFire; }
        set { _croachDetectFire = value; }
    }
    /// <summary>
    /// Detection radius for Walk mode; both follow-up shot checks also use this radius regardless
    /// of stance.
    /// </summary>
    [SerializeField] private float _walkDetectFire = 600;
    [SerializeField] private float _offerDistance = 800;

    public float OfferDistance
    {
        get { return _offerDistance; }
        set { _offerDistance = value; }
    }

    /// <summary>
    /// Seconds until the next check. Update counts it down and resets it to 5 at each expiry, or to
    /// 1 when a shot flag is consumed. While it is 0 or less no check runs, so Start must give it a
    /// positive value.
    /// </summary>
    private float _delayVerify = 0;
    private Transform _targetTransform;
    private int _targetCount;
    /// <summary>
    /// Set once the dead count reaches _targetCount; the guard in Update then skips every later
    /// check for the rest of the level.
    /// </summary>
    private bool _isHappend;
    /// <summary>
    /// Set when a loud-shot flag is consumed while enemies are not firing; the next check, one
    /// second later, handles it and clears it.
    /// </summary>
    private bool _isAfterDelayShot;
    /// <summary>
    /// Same as _isAfterDelayShot, but for the silenced-shot flag and its stricter follow-up rule.
    /// </summary>
    private bool _isAfterDelaySilenceShot;
    /// <summary>
    /// Wall-clock deadline before fire may stop. While enemies are quiet it is pushed to ten
    /// seconds from now at every check. While they fire it is pushed again unless the player is
    /// crouched near a detected sniper position.
    /// </summary>
    private DateTime _delayFire;
    public bool IsFire { get; set; }
    /// <summary>
    /// Names of dead enemies already credited to a silenced-shot follow-up, so each kill makes at
    /// most one such follow-up count as successful.
    /// </summary>
    private List<string> _killedNames = new List<string>();

    protected override void Start()
    {
        base.Start();
        PrepareGui();
        SetRandomEnvironment();

        // Integer Random.Range excludes the upper bound, so key is 0 to 21 and selects one of the
        // hard-coded layouts below.
        int key = UnityEngine.Random.Range(0, 22);
        // A soldier whose name appears in none of the selected case's lists stays active and
        // becomes a target.
        GameObject[] instances = GameObject.FindGameObjectsWithTag("EnemySoldier");
        List<GameObject> inActiveEnemies = new List<GameObject>();
        for (int i = 0; i < instances.Length; i++)
        {
            GameObject instance = instances[i];
            // Each case names the soldiers to hide for that layout. For example, key 0 hides
            // WalkEnemySoldier1, WalkEnemySoldier2 and EnemySoldier3 through EnemySoldier6, so
            // EnemySoldier, EnemySoldier1 and EnemySoldier2 remain as targets if they exist.
            switch (key)
            {
                case 0:
                    {
                        if (instance.name == "WalkEnemySoldier1" ||
                            instance.name == "WalkEnemySoldier2" ||
                            instance.name == "EnemySoldier3" ||
                            instance.name == "EnemySoldier4" ||
                            instance.name == "EnemySoldier5" ||
                            instance.name == "EnemySoldier6")
                            inActiveEnemies.Add(instance);
                        else
                            _enemies.Add(instance.transform);
                        break;
                    }
                case 1:
                    {
                        if (instance.name == "WalkEnemySoldier1" ||
                            instance.name == "WalkEnemySoldier2" ||
                            instance.name == "EnemySoldier1" ||
                            instance.name == "EnemySoldier4" ||
                            instance.name == "EnemySoldier5" ||
                            instance.name == "EnemySoldier6")
                            inActiveEnemies.Add(instance);
                        else
                            _enemies.Add(instance.transform);
                        break;
                    }
                case 2:
                    {
                        if (instance.name == "EnemySoldier" ||
                            instance.name == "EnemySoldier1" ||
                            instance.name == "EnemySoldier2" ||
                            instance.name == "EnemySoldier3" ||
                            instance.name == "WalkEnemySoldier2" ||
                            instance.name == "EnemySoldier6")
                            inActiveEnemies.Add(instance);
                        else
                            _enemies.Add(instance.transform);
                        break;
                    }
                case 3:
                    {
                        if (instance.name == "EnemySoldier4" ||
                            instance.name == "EnemySoldier1" ||
                            instance.name == "EnemySoldier2" ||
                            instance.name == "EnemySoldier3" ||
                            instance.name == "WalkEnemySoldier2" ||
                            instance.name == "EnemySoldier6")
                            inActiveEnemies.Add(instance);
                        else
                            _enemies.Add(instance.transform);
                        break;
                    }
                case 4:
                    {
                        if (instance.name == "EnemySoldier5" ||
                            instance.name == "EnemySoldier1" ||
                            instance.name == "EnemySoldier" ||
                            instance.name == "EnemySoldier3" ||
                            instance.name == "WalkEnemySoldier2" ||
                            instance.name == "EnemySoldier6")
                            inActiveEnemies.Add(instance);
                        else
                            _enemies.Add(instance.transform);
                        break;
                    }
                case 5:
                    {
                        if (instance.name == "EnemySoldier" ||
                            instance.name == "EnemySoldier1" ||
                            instance.name == "EnemySoldier2" ||
                            instance.name == "EnemySoldier3" ||
                            instance.name == "WalkEnemySoldier1" ||
                            instance.name == "EnemySoldier6")
                            inActiveEnemies.Add(instance);
                        else
                            _enemies.Add(instance.transform);
                        break;
                    }
                case 6:
                    {
                        if (instance.name == "EnemySoldier4" ||
                          instance.name == "EnemySoldier1" ||
                          instance.name == "EnemySoldier2" ||
                          instance.name == "EnemySoldier5" ||
                          instance.name == "WalkEnemySoldier1" ||
                          instance.name == "EnemySoldier6")
                            inActiveEnemies.Add(instance);
                        else
                            _enemies.Add(instance.transform);
                        break;
                    }
                case 7:
                    {
                        if (instance.name == "EnemySoldier" ||
                          instance.name == "EnemySoldier1" ||
                          instance.name == "EnemySoldier3" ||
                          instance.name == "EnemySoldier5" ||
                          instance.name == "WalkEnemySoldier1" ||
                          instance.name == "EnemySoldier6")
                            inActiveEnemies.Add(instance);
                        else
                            _enemies.Add(instance.transform);
                        break;
                    }
                case 8:
                    {
                        if (instance.name == "EnemySoldier" ||
                          instance.name == "EnemySoldier1" ||
                          instance.name == "EnemySoldier5" ||
                          instance.name == "EnemySoldier4" ||
                          instance.name == "WalkEnemySoldier1" ||
                          instance.name == "EnemySoldier6")
                            inActiveEnemies.Add(instance);
                        else
                            _enemies.Add(instance.transform);
                        break;
                    }
                case 9:
                    {
                        if (instance.name == "EnemySoldier" ||
                          instance.name == "EnemySoldier1" ||
                          instance.name == "EnemySoldier2" ||
                          instance.name == "EnemySoldier3" ||
                          instance.name == "EnemySoldier6")
                            inActiveEnemies.Add(instance);
                        else
                            _enemies.Add(instance.transform);
                        break;
                    }
                case 10:
                    {
                        if (instance.name == "EnemySoldier1" ||
                          instance.name == "EnemySoldier4" ||
                          instance.name == "EnemySoldier2" ||
                          instance.name == "EnemySoldier5" ||
                          instance.name == "EnemySoldier6")
                            inActiveEnemies.Add(instance);
                        else
                            _enemies.Add(instance.transform);
                        break;
                    }
                case 11:
                    {
                        if (instance.name == "EnemySoldier" ||
                          instance.name == "EnemySoldier3" ||
                          instance.name == "EnemySoldier4" ||
                          instance.name == "EnemySoldier5" ||
                          instance.name == "EnemySoldier6")
                            inActiveEnemies.Add(instance);
                        else
                            _enemies.Add(instance.transform);
                        break;
                    }
                case 12:
                    {
                        if (instance.name == "WalkEnemySoldier1" ||
                          instance.name == "WalkEnemySoldier2" ||
                          instance.name == "EnemySoldier1" ||
                          instance.name == "EnemySoldier2" ||
                          instance.name == "EnemySoldier3" ||
                          instance.name == "EnemySoldier6")
                            inActiveEnemies.Add(instance);
                        else
                            _enemies.Add(instance.transform);
                        break;
                    }
                case 13:
                    {
                        if (instance.name == "WalkEnemySoldier1" ||
                          instance.name == "WalkEnemySoldier2" ||
                          instance.name == "EnemySoldier" ||
                          instance.name == "EnemySoldier1" ||
                          instance.name == "EnemySoldier2" ||
                          instance.name == "EnemySoldier6")
                            inActiveEnemies.Add(instance);
                        else
                            _enemies.Add(instance.transform);
                        break;
                    }
                case 14:
                    {
                        if (instance.name == "WalkEnemySoldier1" ||
                          instance.name == "WalkEnemySoldier2" ||
                          instance.name == "EnemySoldier" ||
                          instance.name == "EnemySoldier1" ||
                          instance.name == "EnemySoldier2" ||
                          instance.name == "EnemySoldier3")
                            inActiveEnemies.Add(instance);
                        else
                            _enemies.Add(instance.transform);
                        break;
                    }
                case 15:
                    {
                        if (instance.name == "WalkEnemySoldier1" ||
                          instance.name == "WalkEnemySoldier2" ||
                          instance.name == "EnemySoldier1" ||
                          instance.name == "EnemySoldier4" ||
                          instance.name == "EnemySoldier5" ||
                          instance.name == "EnemySoldier3")
                            inActiveEnemies.Add(instance);
                        else
                            _enemies.Add(instance.transform);
                        break;
                    }
                case 16:
                    {
                        if (instance.name == "EnemySoldier" ||
                          instance.name == "EnemySoldier1" ||
                          instance.name == "EnemySoldier2" ||
                          instance.name == "EnemySoldier4" ||
                          instance.name == "EnemySoldier5" ||
                          instance.name == "EnemySoldier3")
                            inActiveEnemies.Add(instance);
                        else
                            _enemies.Add(instance.transform);
                        break;
                    }
                case 17:
                    {
                        if (instance.name == "EnemySoldier" ||
                          instance.name == "EnemySoldier1" ||
                          instance.name == "EnemySoldier2" ||
                          instance.name == "EnemySoldier3" ||
                          instance.name == "EnemySoldier4" ||
                          instance.name == "WalkEnemySoldier1")
                            inActiveEnemies.Add(instance);
                        else
                            _enemies.Add(instance.transform);
                        break;
                    }
                case 18:
                    {
                        if (instance.name == "EnemySoldier" ||
                          instance.name == "EnemySoldier1" ||
                          instance.name == "EnemySoldier2" ||
                          instance.name == "EnemySoldier3" ||
                          instance.name == "EnemySoldier5" ||
                          instance.name == "WalkEnemySoldier1")
                            inActiveEnemies.Add(instance);
                        else
                            _enemies.Add(instance.transform);
                        break;
                    }
                case 19:
                    {
                        if (instance.name == "EnemySoldier" ||
                          instance.name == "EnemySoldier1" ||
                          instance.name == "EnemySoldier2" ||
                          instance.name == "EnemySoldier3" ||
                          instance.name == "EnemySoldier5" ||
                          instance.name == "WalkEnemySoldier2")
                            inActiveEnemies.Add(instance);
                        else
                            _enemies.Add(instance.transform);
                        break;
                    }
                case 20:
                    {
                        if (instance.name == "EnemySoldier" ||
                          instance.name == "EnemySoldier1" ||
                          instance.name == "EnemySoldier2" ||
                          instance.name == "EnemySoldier3" ||
                          instance.name == "EnemySoldier4" ||
                          instance.name == "WalkEnemySoldier2")
                            inActiveEnemies.Add(instance);
                        else
                            _enemies.Add(instance.transform);
                        break;
                    }
                case 21:
                case 22:
                    {
                        if (instance.name == "WalkEnemySoldier1" ||
                          instance.name == "WalkEnemySoldier2" ||
                          instance.name == "EnemySoldier" ||
                          instance.name == "EnemySoldier4" ||
                          instance.name == "EnemySoldier5" ||
                          instance.name == "EnemySoldier2")
                            inActiveEnemies.Add(instance);
                        else
                            _enemies.Add(instance.transform);
                        break;
                    }
            }

        }

        // The win test compares the dead count with this number. With no kept enemies it is 0, and
        // the first check then ends the level.
        _targetCount = _enemies.Count;

        // Hidden soldiers are not in _enemies, so they are never counted, tested for distance or
        // sent SendFire.
        for (int i = 0; i < inActiveEnemies.Count; i++)
            inActiveEnemies[i].SetActive(false);

        // The first check runs five seconds after Start.
        _delayVerify = 5f;
        // All detection distances in Update are measured from this camera transform, not from a
        // player object.
        _targetTransform = Camera.main.transform;
    }

    /// <summary>
    /// Between checks only the countdown runs; all detection and win logic happens in the single
    /// frame where _delayVerify crosses zero.
    /// </summary>
    protected override void Update()
    {
        base.Update();

        // Once any of these holds, the countdown freezes and enemies keep whatever fire state they
        // last received.
        if (!Level.IsSniperKilled && !Level.IsLevelTimeExpired && !Level.IsExitFromBattle && !_isHappend)
        {
            // With _delayVerify at 5 and 0.02-second frames, the check fires after about 250
            // frames; any overshoot below zero is discarded because the value is reset rather than
            // added to.
            if (_delayVerify > 0)
            {
                _delayVerify -= Time.deltaTime;

                if (_delayVerify <= 0)
                {
                    // Reset before the shot flags below are read, so a consumed flag can shorten
                    // this wait to 1.
                    _delayVerify = 5f;

                    int killed = 0;
                    // Counts dead entries across all of TargetsInfo, not only those whose keys
                    // belong to _enemies.
                    foreach (KeyValuePair<int, TargetInfo> pair in Level.TargetsInfo)
                    {
                        if (pair.Value.IsDead)
                            killed++;
                    }

                    // On a match the sniper is stopped with false and the result delay starts. The
                    // rest of this check still runs, but the guard blocks every later one.
                    if (killed == _targetCount)
                    {
                        _isHappend = true;
                        Level.StopSniper(false);
                        _delayBeforeShowResult = DELAY_BEFORE_SHOW_RESULT;
                    }
                    // Returns true when the main camera is within RangeForDetectSniper of any
                    // recorded detected position, and false when the list is empty. For example, a
                    // position 40 units away with a range of 50 gives true.
                    Func<bool> verifierSniper = () =>
                    {
                        bool detectedSnipers = false;
                        for (int j = 0; j < DetectedSniperPositions.Count; j++)
                        {
                            Vector3 sniperPos = DetectedSniperPositions[j];
                            if (RangeForDetectSniper > (sniperPos - _mainCamera.transform.position).magnitude)
                            {
                                detectedSnipers = true;
                                break;
                            }
                        }
                        return detectedSnipers;
                    };

                    // Starts false, so a quiet check leaves enemies quiet unless one of the
                    // branches below sets it.
                    bool isFireState = false;
                    if (!IsFire)
                    {
                        // Evaluated once per quiet check and reused by the loud-shot follow-up and
                        // the proximity loop.
                        bool detectedSnipers = verifierSniper();

                        // Loud-shot follow-up. The first enemy that triggers sets fire and ends
                        // the loop. Each enemy before it that did not trigger is told to aim
                        // instead, and enemies after it are left untouched.
                        if (_isAfterDelayShot)
                        {
                            _isAfterDelayShot = false;
                            for (int i = 0; i < _enemies.Count; i++)
                            {
                                Transform enemy = _enemies[i];

                                // Walking triggers at once unless the player is near a detected
                                // sniper position. Otherwise the distance test uses the walk
                                // radius in any stance: crouched with an enemy 550 away and the
                                // default 600 still triggers.
                                bool triggersFire = WeaponState.WalkMode == SniperState.Walk && !detectedSnipers;
                                if (!triggersFire)
                                {
                                    if ((_targetTransform.position - enemy.position).magnitude < WalkDetectFire)
                                        triggersFire = true;
                                }
                                if (triggersFire)
                                    isFireState = true;
                                else
                                {
                                    // Aim is set on whichever of the two animation components the
                                    // enemy carries; a missing one is skipped.
                                    SoldierShotAnimation soldierShot = enemy.GetComponent<SoldierShotAnimation>();
                                    if (soldierShot != null)
                                        soldierShot.Aim = true;

                                    WalkSoldierAnimation walkSol = enemy.GetComponent<WalkSoldierAnimation>();
                                    if (walkSol != null)
                                        walkSol.Aim = true;
                                }

                                // Ends the loop at the first trigger, so at most one trigger is
                                // needed for the whole group to open fire.
                                if (isFireState)
                                    break;
                            }
                        }
                        else if (_isAfterDelaySilenceShot)
                        {
                            // Silenced-shot follow-up: fire follows only if the shot left a newly
                            // dead enemy or the level's shot count is above 15.
                            _isAfterDelaySilenceShot = false;

                            bool worked = false;
                            // Finds at most one enemy that has a dead TargetsInfo entry and whose
                            // name is not yet recorded, and records that name.
                            for (int i = 0; i < _enemies.Count; i++)
                            {
                                Transform enemy = _enemies[i];
                                int id = enemy.GetInstanceID();
                                if (Level.TargetsInfo.ContainsKey(id) && Level.TargetsInfo[id].IsDead && !_killedNames.Contains(enemy.name))
                                {
                                    _killedNames.Add(enemy.name);
                                    worked = true;
                                    break;
                                }
                            }
                            // For example, two silenced kills make two follow-ups succeed. A miss
                            // with ShotCount 10 does not succeed, but any silenced follow-up with
                            // ShotCount 16 does.
                            if (worked || Level.ShotCount > 15)
                            {
                                for (int i = 0; i < _enemies.Count; i++)
                                {
                                    Transform enemy = _enemies[i];

                                    // Unlike the loud-shot case, walking triggers even near a
                                    // detected sniper position, and no enemy is told to aim. In
                                    // Walk mode the first kept enemy triggers, so any non-empty
                                    // list yields fire.
                                    bool triggersFire = WeaponState.WalkMode == SniperState.Walk;
                                    if (!triggersFire)
                                    {
                                        if ((_targetTransform.position - enemy.position).magnitude < WalkDetectFire)
                                            triggersFire = true;
                                    }
                                    if (triggersFire)
                                        isFireState = true;

                                    if (isFireState)
                                        break;
                                }
                            }
                        }

                        // Shot flags are read and cleared only during quiet checks; a flag raised
                        // while enemies fire stays set until the next quiet check. If both flags
                        // are set, the loud one is consumed and the silenced one waits for a later
                        // check.
                        if (Level.IsBigShot)
                        {
                            Level.IsBigShot = false;
                            _delayVerify = 1f;
                            _isAfterDelayShot = true;
                        }
                        else if (Level.IsSilencerShot)
                        {
                            Level.IsSilencerShot = false;
                            _delayVerify = 1f;
                            _isAfterDelaySilenceShot = true;
                        }

                        // Proximity detection is skipped whenever the player is near a detected
                        // sniper position. Only enemies with no TargetsInfo entry can spot the
                        // player.
                        if (!detectedSnipers)
                        {
                            for (int i = 0; i < _enemies.Count; i++)
                            {
                                Transform enemy = _enemies[i];
                                if (!Level.TargetsInfo.ContainsKey(enemy.GetInstanceID()))
                                {
                                    float dist = (_targetTransform.position - enemy.position).magnitude;
                                    // Radius depends on stance, with defaults of 600 walking and
                                    // 500 crouched; any other walk mode never triggers here. For
                                    // example, an enemy 550 away triggers while walking but not
                                    // while crouched.
                                    if ((dist < WalkDetectFire && WeaponState.WalkMode == SniperState.Walk) ||
                                        (dist < CroachDetectFire && WeaponState.WalkMode == SniperState.Crouch))
                                        isFireState = true;

                                    if (isFireState)
                                        break;
                                }
                            }
                        }
                        // Pushed forward at every quiet check, so when fire starts the deadline is
                        // about ten seconds after that check.
                        _delayFire = DateTime.Now + TimeSpan.FromSeconds(10);
                    }
                    else
                    {
                        // Firing continues by default. It stops only at a check after _delayFire
                        // has passed while the player is crouched within range of a detected
                        // sniper position.
                        isFireState = true;
                        // Any check that fails this condition pushes the deadline ten seconds
                        // ahead, so the crouch near a detected spot must hold at every check. For
                        // example, fire starts at T with a deadline of T+10; crouching there at
                        // T+5 keeps fire, and the first such check after T+10 stops it.
                        if (verifierSniper() && WeaponState.WalkMode == SniperState.Crouch)
                        {
                            if (DateTime.Now > _delayFire)
                                isFireState = false;
                        }
                        else
                            _delayFire = DateTime.Now + TimeSpan.FromSeconds(10);
                    }


                    // Messages go out only on a change, so enemies are told once per switch;
                    // enemies with a TargetsInfo entry are left out.
                    if (isFireState != IsFire)
                    {
                        for (int i = 0; i < _enemies.Count; i++)
                        {
                            Transform enemy = _enemies[i];
                            // DontRequireReceiver means an enemy with no SendFire handler is
                            // passed over without an error.
                            if (!Level.TargetsInfo.ContainsKey(enemy.GetInstanceID()))
                                enemy.SendMessage("SendFire", isFireState, SendMessageOptions.DontRequireReceiver);
                        }

                        // Stored after messaging; the next check uses this value to pick the quiet
                        // or firing branch.
                        IsFire = isFireState;
                    }
                }
            }
        }
    }
}
