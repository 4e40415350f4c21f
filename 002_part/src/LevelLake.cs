/*
 * Runs a lake level. Start lowers the water quality on weaker devices, sets the environment, and
 * collects three soldier scripts by object name. Update runs a check 5 seconds after start and
 * then every 6 seconds. It sends all three soldiers to RunToVectorStart once enough shots have
 * been fired since the last time, and finishes the level when three entries in Level.TargetsInfo
 * are dead.
 */
using System;
using UnityEngine;

public class LevelLake : LevelSettingsBase
{
    private const float DELAY_VERIFY = 6f;
    private float _delayVerify = 5f;
    private bool _isHappend = false;
    private int _targetCount;

    /// <summary>
    /// Value of Level.ShotCount when the soldiers were last sent running; it starts at 0 and is the
    /// baseline for counting new shots.
    /// </summary>
    private int _currentRounds;

    /// <summary>
    /// Filled from objects named Soldier, Soldier2 and Soldier3; Update calls all three, so each
    /// must exist in the scene.
    /// </summary>
    private Soldier2AnimationScript _soldier1, _soldier2, _soldier3;



    protected override void Start()
    { 
        base.Start();
        var qualityLevel = QualitySettings.GetQualityLevel();

        // On a low-memory device or at quality index 2 or lower, every Water object found is
        // switched to Simple mode.
        if (MemoryHelper.IsLowMemoryDevice() || qualityLevel <= 2)
        {
            var waters = UnityEngine.Object.FindObjectsOfType(typeof(UnityStandardAssets.Water.Water));
            foreach(var item in waters)
            {
                var water = item as UnityStandardAssets.Water.Water;
                if (water != null)
                    water.waterMode = UnityStandardAssets.Water.Water.WaterMode.Simple;
            }
        }

        PrepareGui();
        SetRandomEnvironment(700f, 730f, 24f, 29f, 45f, 75f, 18, 21);

        _targetCount = 3;

        GameObject[] enemies = GameObject.FindGameObjectsWithTag("EnemySoldier");
        foreach (GameObject item in enemies)
        {
            if (item.transform.name == "Soldier")
            {
                _soldier1 = item.transform.GetComponent<Soldier2AnimationScript>();
            }
            else
                if (item.transform.name == "Soldier2")
                {
                    _soldier2 = item.transform.GetComponent<Soldier2AnimationScript>();
                }
                else
                {
                    if (item.transform.name == "Soldier3")
                    {
                        _soldier3 = item.transform.GetComponent<Soldier2AnimationScript>();
                    }
                }

        }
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
                    _delayVerify = DELAY_VERIFY ;

                    // This reads as (big shot and more than 2 new shots) or (more than 10 new
                    // shots). Example: with a baseline of 4 and ShotCount 7 plus a big shot, the
                    // difference is 3, which is over 2, so the soldiers run. Without a big shot
                    // they run only once ShotCount reaches 15 (a difference of 11).
                    if (Level.IsBigShot && (2 < Level.ShotCount - _currentRounds) || (10 < Level.ShotCount - _currentRounds))
                    {
                        // Resetting the baseline means the next trigger needs a fresh batch of
                        // shots.
                        _currentRounds = Level.ShotCount;

                        _soldier1.RunToVectorStart();
                        _soldier2.RunToVectorStart();
                        _soldier3.RunToVectorStart();
                    }
                    // The flag is cleared after the test, so a big shot affects only one check.
                    if (Level.IsBigShot)
                        Level.IsBigShot = false;

                    int deadCount = 0;
                    foreach (var item in Level.TargetsInfo)
                    {
                        if (item.Value.IsDead)
                            deadCount++;
                    }

                    // Success requires exactly three dead entries, matching the three soldiers.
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
