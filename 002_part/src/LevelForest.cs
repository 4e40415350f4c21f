/*
 * Sets up a forest level and checks it for completion. Start adjusts the terrain from
 * GameSettings, sets the environment, and places four soldiers chosen by name at random points
 * around fixed centres. The two crouching soldiers also get three detect points laid out ahead of
 * them. Update runs a check 5 seconds after start and then every 6 seconds. It clears the big-shot
 * flag and finishes the level once four entries in Level.TargetsInfo are dead.
 */
using System;
using UnityEngine;

public class LevelForest : LevelSettingsBase
{
    private const float DELAY_VERIFY = 6f;
    private float _delayVerify = 5f;
    private bool _isHappend = false;
    private int _targetCount;

    protected override void Start()
    {
        base.Start();

        // Needs a Terrain component on this same object. When instancing is off, trees and foliage
        // are hidden entirely; otherwise their draw distances come from the settings.
        if (!GameSettings.IsDrawInstansing)
            GetComponent<Terrain>().drawTreesAndFoliage = false;
        else
        {
            GetComponent<Terrain>().detailObjectDistance = GameSettings.GrassRange;
            GetComponent<Terrain>().treeDistance = GameSettings.TreeRange;
        }


        PrepareGui();
        SetRandomEnvironment(700f, 750f, 24f, 29f, 7f, 95f, 9, 21);

        // The goal is fixed at four dead targets, matching the four soldiers placed below.
        _targetCount = 4;


        GameObject[] enemies = GameObject.FindGameObjectsWithTag("EnemySoldier");
        foreach (GameObject item in enemies)
        {
            if (item.transform.name == "ShotingCroachSoldier1")
            {
                // The soldier must be positioned before SetRandomDetectPostion runs, because that
                // method reads the new position and facing.
                SetRandomPosition(new Vector3(-210f, 15f, -246f), 150f, item.transform);

                WaitingCroachSoldier sc = item.transform.GetComponent<WaitingCroachSoldier>();
                SetRandomDetectPostion(sc, item.transform);
            }

            if (item.transform.name == "ShotingCroachSoldier2")
            {
                SetRandomPosition(new Vector3(190f, 15f, -246f), 150f, item.transform);

                WaitingCroachSoldier sc = item.transform.GetComponent<WaitingCroachSoldier>();
                SetRandomDetectPostion(sc, item.transform);
            }

            if (item.transform.name == "EnemySoldier")
            {
                SetRandomPosition(new Vector3(5f, 15f, -177f), 180f, item.transform);
            }

            if (item.transform.name == "EnemySoldier 1")
            {
                SetRandomPosition(new Vector3(162f, 15f, 29f), 180f, item.transform);
            }
        }
    }

    /// <summary>
    /// Each axis gets a magnitude from Random.Range(0, radius) and a sign from the parity of
    /// Random.Range(0, 10) (an integer from 0 to 9), so offsets fall inside a square, not a circle.
    /// Example: centre (-210, 15, -246), radius 150, with xRad 40 (even roll) and zRad 100 (odd
    /// roll), gives (-170, 60, -346). The height is always centre.y + 45, and the result is set as
    /// a local position.
    /// </summary>
    void SetRandomPosition(Vector3 center, float radius, Transform soldier)
    {
        float xRad = UnityEngine.Random.Range(0, radius);
        float offsetX = UnityEngine.Random.Range(0, 10) % 2 == 0 ? xRad : -xRad;
        float zRad = UnityEngine.Random.Range(0, radius);
        float offsetZ = UnityEngine.Random.Range(0, 10) % 2 == 0 ? zRad : -zRad;

        Vector3 pos = new Vector3(center.x + offsetX, center.y + 45f, center.z + offsetZ);
        soldier.localPosition = pos;

        // Both components are integers from 0 to 799 and never negative, so the soldier faces
        // somewhere between +x and +z.
        var rotateVector = new Vector3(UnityEngine.Random.Range(0, 800), 0, UnityEngine.Random.Range(0, 800));
        soldier.rotation = Quaternion.FromToRotation(Vector3.forward, rotateVector);
    }

    /// <summary>
    /// Appends three points 30, 60 and 90 units ahead of the soldier along its forward direction,
    /// each at height 3, to the script's existing list.
    /// </summary>
    void SetRandomDetectPostion(WaitingCroachSoldier script, Transform soldier)
    {
        Vector3 p1 = new Vector3(soldier.position.x, 3f, soldier.position.z) + soldier.forward * 30;
        Vector3 p2 = p1 + soldier.forward * 30;
        Vector3 p3 = p2 + soldier.forward * 30;

        script.DetectPositions.Add(p1);
        script.DetectPositions.Add(p2);
        script.DetectPositions.Add(p3);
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

                    // Only the big-shot flag is cleared here, once per check.
                    if (Level.IsBigShot)
                        Level.IsBigShot = false;
                   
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
