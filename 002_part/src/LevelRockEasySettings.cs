/*
 * Runs the easier rock level. Start randomly keeps or hides the enemy sniper and places it along
 * with two crouching soldiers. Update runs a periodic check, first after 5 seconds and then every
 * 6. Each check may respawn crouching soldiers by cloning them, makes soldiers retarget after
 * shots or detection, clears the shot flags in Level, and ends the level as won when enough
 * targets are dead. The tracked transforms are replaced by their clones, so later checks act on
 * the newest copies.
 */
using UnityEngine;

public class LevelRockEasySettings : LevelSettingsBase {
    private float _delayVerify = 5f;
    private const float DELAY_VERIFY = 6f;
    private Transform _sniperSoldier;
    private Transform _croachSoldier1;
    private Transform _croachSoldier2;
    private bool _isHappend;
    private bool _isEnableSniper;
    private int _targetCount;
    private int _currentRounds;

    // Use this for initialization
    protected override void Start()
    {
        base.Start();
        PrepareGui();
        SetRandomEnvironment(700f, 730f, 14f, 19f, 65f, 75f, 9, 21);
        GameObject[] soladiers = GameObject.FindGameObjectsWithTag("EnemySoldier");
        // Integer Random.Range excludes its upper bound, so it draws 0, 1 or 2. The sniper is
        // enabled for 0 and 1, two times in three, which makes it a third target.
        _isEnableSniper = Random.Range(0, 3) <= 1;
        _targetCount = _isEnableSniper ? 3 : 2;

        for (int index = 0; index < soladiers.Length; index++)
        {
            var soldier = soladiers[index];

            if (soldier.transform.name == "SniperSoldier1")
            {
                _sniperSoldier = soldier.transform;
                if (_isEnableSniper)
                {
                    if (_sniperSoldier != null)
                    {
                        SetRandomSniperSoldierPosition(_sniperSoldier);
                    }
                }
                else
                {
                    if (_sniperSoldier != null)
                    {
                        // A disabled sniper is deactivated rather than destroyed, and the target
                        // count already leaves it out.
                        _sniperSoldier.gameObject.SetActive(false);
                    }
                }
            }

            if (soldier.transform.name == "CroachSoldier1")
            {
                _croachSoldier1 = soldier.transform;
                if (_croachSoldier1 != null)
                {
                    SetRandomCroachSoldierPosition(_croachSoldier1);
                }
            }

            if (soldier.transform.name == "CroachSoldier2")
            {
                _croachSoldier2 = soldier.transform;
                if (_croachSoldier2 != null)
                {
                    SetRandomCroachSoldierPosition(_croachSoldier2);
                }
            }
        }
    }

    protected override void Update()
    {
        base.Update();

        if (!Level.IsSniperKilled && !Level.IsLevelTimeExpired && !Level.IsExitFromBattle && !_isHappend && _delayVerify > 0)
        {
            _delayVerify -= Time.deltaTime;
            if (_delayVerify <= 0)
            {
                _delayVerify = DELAY_VERIFY;
                //heals
                if (_croachSoldier1 != null && CurrentResurrectionCroachCount < ResurrectionCroachCount && Level.TargetsInfo.ContainsKey(_croachSoldier1.GetInstanceID()))
                {
                    var newCroachSoldier1 = GameObject.Instantiate(_croachSoldier1.gameObject);

                    if (newCroachSoldier1 != null)
                    {
                        _croachSoldier1 = newCroachSoldier1.transform;
                        var sitCroach = _croachSoldier1.GetComponent<ShotingCroachSoldier>();

                        if (sitCroach != null)
                        {
                            sitCroach.Resurrection();
                        }
                        SetRandomCroachSoldierPosition(_croachSoldier1);
                    }
                }

                if (_croachSoldier2 != null && CurrentResurrectionCroachCount < ResurrectionCroachCount && Level.TargetsInfo.ContainsKey(_croachSoldier2.GetInstanceID()))
                {
                    var newCroachSoldier2 = GameObject.Instantiate(_croachSoldier2.gameObject);

                    if (newCroachSoldier2 != null)
                    {
                        _croachSoldier2 = newCroachSoldier2.transform;
                        var sitCroach = _croachSoldier2.GetComponent<ShotingCroachSoldier>();

                        if (sitCroach != null)
                        {
                            sitCroach.Resurrection();
                        }
                        SetRandomCroachSoldierPosition(_croachSoldier2);
                    }
                }

                // Crouching soldiers retarget after a loud shot, after the sniper is detected
                // while in Walk mode, after more than 4 shots since the last retarget, or after a
                // silenced shot.
                if ((Level.IsBigShot || ((WeaponState.WalkMode == SniperState.Walk) && IsDetectSniper() || (Level.ShotCount - _currentRounds > 4 || Level.IsSilencerShot))))
                {
                    // The shot count is recorded on every trigger, arcade included, so the
                    // four-shot window restarts even when no soldier reacts.
                    _currentRounds = Level.ShotCount;
                    if (!GameSettings.IsArcade)
                    {
                        if (_croachSoldier1 != null)
                        {
                            var sitCroach = _croachSoldier1.GetComponent<ShotingCroachSoldier>();

                            if (sitCroach != null)
                            {
                                sitCroach.UpdateShotTargetAfterSniperBoom();
                            }
                        }

                        if (_croachSoldier2 != null)
                        {
                            var sitCroach = _croachSoldier2.GetComponent<ShotingCroachSoldier>();

                            if (sitCroach != null)
                            {
                                sitCroach.UpdateShotTargetAfterSniperBoom();
                            }
                        }
                    }
                }

                // The sniper reacts only to loud or silenced shots, never to detection or shot
                // count, and never in arcade.
                if (_isEnableSniper)
                {
                    if (Level.IsBigShot || Level.IsSilencerShot)
                    {
                        Level.IsSilencerShot = false;

                        if (!GameSettings.IsArcade && _sniperSoldier != null)
                        {
                            var standSoldier = _sniperSoldier.GetComponent<SniperAnimation>();

                            if (standSoldier != null)
                            {
                                standSoldier.UpdateShotTargetAfterSniperBoom();
                            }
                        }
                    }
                }

                // Cleared after both reactions have read them, so one loud or silenced shot
                // triggers them in the same check, with the sniper or without.
                if (Level.IsBigShot)
                {
                    Level.IsBigShot = false;
                }
                Level.IsSilencerShot = false;

                int deadCount = 0;
                foreach (var item in Level.TargetsInfo)
                {
                    if (item.Value.IsDead)
                    {
                        deadCount++;
                    }
                }
                // Uses >= rather than ==, so the win still triggers if the dead count goes past
                // the target count.
                if (deadCount >= _targetCount)
                {
                    _isHappend = true;
                    Level.StopSniper(false);
                    _delayBeforeShowResult = DELAY_BEFORE_SHOW_RESULT;
                }
            }
        }
    }
}
