/*
 * Runs the rock level with two enemy snipers. Start places the soldiers named SniperSoldier1 and
 * SniperSoldier2 at random sniper positions. Update checks every 6 seconds, first after 5, while
 * the battle is running. A check that finds a loud or silenced shot flagged clears both flags and,
 * outside arcade, makes each sniper retarget. The level is won when exactly two targets are dead.
 */
using UnityEngine;

public class LevelRockSettings : LevelSettingsBase
{
    /// <summary>
    /// The first check comes 5 seconds after start, then every 6 seconds. The timer stays positive,
    /// so polling continues until the battle ends or the win is recorded.
    /// </summary>
    private float _delayVerify = 5f;
    private const float DELAY_VERIFY = 6f;
    private Transform _shotingStandingSoldier1;
    private Transform _shotingStandingSoldier2;
    private bool _isHappend;

    // Use this for initialization
    protected override void Start()
    {
        base.Start();
        PrepareGui();
        SetRandomEnvironment(700f, 730f, 14f, 19f, 65f, 75f, 9, 21);
        GameObject[] soladiers = GameObject.FindGameObjectsWithTag("EnemySoldier");

        foreach (var soldier in soladiers)
        {
            if (soldier.transform.name == "SniperSoldier1")
            {
                _shotingStandingSoldier1 = soldier.transform;
                if (_shotingStandingSoldier1 != null)
                {
                    SetRandomSniperSoldierPosition(_shotingStandingSoldier1);
                }
            }

            if (soldier.transform.name == "SniperSoldier2")
            {
                _shotingStandingSoldier2 = soldier.transform;
                if (_shotingStandingSoldier2 != null)
                {
                    SetRandomSniperSoldierPosition(_shotingStandingSoldier2);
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

                // The flags are cleared even in arcade, where nobody reacts, so each shot is
                // handled by one check only.
                if (Level.IsBigShot || Level.IsSilencerShot)
                {
                    Level.IsBigShot = false;
                    Level.IsSilencerShot = false;
                    if (!GameSettings.IsArcade)
                    {
                        if (_shotingStandingSoldier1 != null)
                        {
                            var standSoldier1 = _shotingStandingSoldier1.GetComponent<SniperAnimation>();

                            if (standSoldier1 != null)
                            {
                                standSoldier1.UpdateShotTargetAfterSniperBoom();
                            }
                        }

                        if (_shotingStandingSoldier2 != null)
                        {
                            var standSoldier2 = _shotingStandingSoldier2.GetComponent<SniperAnimation>();

                            if (standSoldier2 != null)
                            {
                                standSoldier2.UpdateShotTargetAfterSniperBoom();
                            }
                        }
                    }
                }

                int deadCount = 0;
                foreach (var item in Level.TargetsInfo)
                {
                    if (item.Value.IsDead)
                    {
                        deadCount++;
                    }
                }
                // The literal 2 matches the two snipers placed in Start.
                if (deadCount == 2)
                {
                    _isHappend = true;
                    Level.StopSniper(false);
                    _delayBeforeShowResult = DELAY_BEFORE_SHOW_RESULT;
                }
            }
        }
    }
}
