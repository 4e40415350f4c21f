/*
 * Runs an attack level in which two running soldiers must be stopped. Start sets up the GUI and
 * environment, places the runners at random, and records every enemy tagged EnemySoldier. Update
 * runs a check 5 seconds after start and then every 6 seconds. The check fails the level if either
 * runner script reports StopRun while StopAnimation is false. It also drops enemies that fell
 * below y = -100 without target info, lowering the target count. The level succeeds once the
 * number of dead entries in Level.TargetsInfo equals that count. Either outcome sets _isHappend
 * and starts the base class's result delay.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LevelAttack : LevelSettingsBase
{
    /// <summary>
    /// Taken from objects named RunSoldier1 and RunSniperSoldier; Update dereferences both, so both
    /// objects must exist in the scene.
    /// </summary>
    RunAnimationScript _scriptRun1;
    SniperRunScript _scriptRun2;
    private const float DELAY_VERIFY = 6f;
    /// <summary>
    /// The first check comes 5 seconds after start; after that DELAY_VERIFY spaces checks 6 seconds
    /// apart.
    /// </summary>
    private float _delayVerify=5f;
    private bool _isHappend = false;
    private List<Transform> _enemies = new List<Transform>();
    /// <summary>
    /// Scratch list reused by every check, so that enemies are removed from _enemies only after the
    /// scan of _enemies has finished.
    /// </summary>
    private List<Transform> forDel = new List<Transform>();

    private int _targetCount;

    protected override void Start()
    {
        base.Start();

        PrepareGui();
        SetRandomEnvironment();

        GameObject[] enemies = GameObject.FindGameObjectsWithTag("EnemySoldier");

        foreach (GameObject item in enemies)
        {
            if (item.transform.name == "RunSoldier1")
            {
                var currenTrans = item.transform;
                _scriptRun1 = currenTrans.GetComponent<RunAnimationScript>();
                if (_scriptRun1 != null)
                    SetRandomSoldierPosition(currenTrans);
            }
            else
                if (item.transform.name == "RunSniperSoldier")
                {
                    var currenTrans = item.transform;
                    _scriptRun2 = currenTrans.GetComponent<SniperRunScript>();
                    if (_scriptRun2 != null)
                        SetRandomSniperSoldierPosition(currenTrans);
                }

            _enemies.Add(item.transform);
        }

        // The goal is fixed at 3, whatever number of enemies was found; only the removal step in
        // Update lowers it.
        _targetCount = 3;
    }

    protected override void Update()
    {
        base.Update();

        // Once any of these flags is set, all checks stop for the rest of the level.
        if (!Level.IsSniperKilled && !Level.IsLevelTimeExpired && !Level.IsExitFromBattle && !_isHappend)
        {
            if (_delayVerify > 0)
            {
                _delayVerify -= Time.deltaTime;

                if (_delayVerify <= 0)
                {
                    _delayVerify = DELAY_VERIFY;

                    // && binds tighter than ||, so this reads (runner 1 stopped running but still
                    // animating) or (the same for runner 2).
                    if (!_scriptRun1.StopAnimation && _scriptRun1.StopRun || !_scriptRun2.StopAnimation && _scriptRun2.StopRun)
                    {
                        _isHappend = true;

                        Level.AlternateFailedLevelResult = LocalizationManager.Instance.LocalizationCollection.String96;
                        Level.IsLevelTimeExpired = true;

                        Level.StopSniper(false);

                        _delayBeforeShowResult = DELAY_BEFORE_SHOW_RESULT;
                    }

                    forDel.Clear();
                    for (int i = 0; i < _enemies.Count; i++)
                    {
                        Transform tr = _enemies[i];

                        // An enemy counts as lost when it has fallen below y = -100 and
                        // TargetsInfo holds no entry under its transform's instance id.
                        if (!Level.TargetsInfo.ContainsKey(tr.GetInstanceID()) && tr.position.y < -100)
                            forDel.Add(tr);
                    }

                    for (int i = 0; i < forDel.Count; i++)
                    {
                        Transform tr = forDel[i];
                        if (_enemies.Contains(tr))
                        {
                            tr.gameObject.SetActive(false);
                            // Each lost enemy lowers the goal by one. The Contains check stops the
                            // same transform from being counted twice.
                            _targetCount--;
                            _enemies.Remove(tr);
                        }
                    }

                    // Shot flags are cleared at every check, so a big or silenced shot is seen by
                    // at most one check.
                    if (Level.IsBigShot || Level.IsSilencerShot)
                    {
                        Level.IsBigShot = false;
                        Level.IsSilencerShot = false;
                    }

                    int deadCount = 0;
                    foreach (var item in Level.TargetsInfo)
                    {
                        if (item.Value.IsDead)
                            deadCount++;
                    }

                    // Example: the goal starts at 3 and one enemy falls away, leaving 2; the level
                    // then succeeds when two TargetsInfo entries are dead.
                    if (deadCount == _targetCount)
                    {
                        _isHappend = true;

                        Level.StopSniper(false);

                        _delayBeforeShowResult = DELAY_BEFORE_SHOW_RESULT;
                    }
                }
            }
        }
    }

}
