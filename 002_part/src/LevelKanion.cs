/*
 * Runs a canyon level. Start places two shooting soldiers and a crouching soldier, and keeps
 * references to a sniper and the crouching soldier's script. Update runs a check 5 seconds after
 * start and then every 6 seconds. The first time IsDetectSniper returns true, it raises the
 * sniper's detection values. Each big or silenced shot retargets the sniper and raises the
 * crouching soldier's values. The level finishes once four entries in Level.TargetsInfo are dead.
 */
using UnityEngine;

public class LevelKanion : LevelSettingsBase
{
    SoldierShotAnimation _scriptSold1;
    SoldierShotAnimation _scriptSold2;
    private const float DELAY_VERIFY = 6f;
    private float _delayVerify = 5f;
    private bool _isHappend = false;

    private int _targetCount;
    SniperAnimation _scriptSoldSniper;
    /// <summary>
    /// Latch that makes the detection response below happen at most once per level.
    /// </summary>
    bool _isDetectedPlayer;
    WaitingCroachSoldier _scriptWaitSniper;

    protected override void Start()
    {
        base.Start();

        PrepareGui();

        SetRandomEnvironment(735f, 747f, 30f, 45f, 8f, 25f, 9, 21);

        GameObject[] enemies = GameObject.FindGameObjectsWithTag("EnemySoldier");

        foreach (GameObject item in enemies)
        {
            // The else-if chain matches each enemy against one name at most. EnemySoldier2 is
            // placed with the sniper placement helper, and SniperSoldier is left where it is.
            if (item.transform.name == "EnemySoldier1")
            {
                var currenTrans = item.transform;
                _scriptSold1 = currenTrans.GetComponent<SoldierShotAnimation>();
                if (_scriptSold1 != null)
                    SetRandomSoldierPosition(currenTrans);
            }
            else
                if (item.transform.name == "EnemySoldier2")
                {
                    var currenTrans = item.transform;
                    _scriptSold2 = currenTrans.GetComponent<SoldierShotAnimation>();
                    if (_scriptSold2 != null)
                        SetRandomSniperSoldierPosition(currenTrans);
                }
                else if (item.transform.name == "SniperSoldier")
                {
                    var currenTrans = item.transform;
                    _scriptSoldSniper = currenTrans.GetComponent<SniperAnimation>();
                }
                else if (item.transform.name == "ShotingCroachSoldier")
                {
                    var currenTrans = item.transform;
                    _scriptWaitSniper = currenTrans.GetComponent<WaitingCroachSoldier>();

                    SetRandomCroachSoldierPosition(currenTrans);
                }
        }

        // The goal is fixed at four dead targets.
        _targetCount = 4;
    }

    protected override void Update()
    {
        base.Update();

        if (!Level.IsSniperKilled && !Level.IsLevelTimeExpired && !Level.IsExitFromBattle && !_isHappend)
        {
            if (_delayVerify > 0)
            {
                _delayVerify -= Time.deltaTime;

                if (_delayVerify <= 0)
                {
                    _delayVerify = DELAY_VERIFY;

                    // Update dereferences _scriptSoldSniper and _scriptWaitSniper, so objects
                    // named SniperSoldier and ShotingCroachSoldier with those components must
                    // exist in the scene.
                    if (!_isDetectedPlayer && IsDetectSniper())
                    {
                        _isDetectedPlayer = true;

                        if (!_scriptSoldSniper.StopAnimation)
                        {
                            // These are set as absolute values rather than added, and only while
                            // the sniper is still animating.
                            _scriptSoldSniper.CroachDetectFire = 2000f;
                            _scriptSoldSniper.WalkDetectFire = 3000f;
                        }
                    }

                    if (Level.IsBigShot || Level.IsSilencerShot)
                    {
                        Level.IsBigShot = false;
                        Level.IsSilencerShot = false;

                        if (!_scriptSoldSniper.StopAnimation)
                        {
                            _scriptSoldSniper.UpdateShotTargetAfterSniperBoom();
                        }
                        if (!_scriptWaitSniper.StopAnimation)
                        {
                            // Each check that finds a big or silenced shot adds 50 and 100; three
                            // such checks raise the values by 150 and 300. Because the flags are
                            // cleared just above, every shot event counts once.
                            _scriptWaitSniper.CroachDetectFire += 50f;
                            _scriptWaitSniper.WalkDetectFire += 100f;
                        }
                    }

                    int deadCount = 0;
                    foreach (var item in Level.TargetsInfo)
                    {
                        if (item.Value.IsDead)
                            deadCount++;
                    }

                    // Success requires exactly four dead entries in TargetsInfo.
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
