/*
 * Sets up the river level and watches for its win. Start applies terrain and water quality
 * settings, scatters each soldier bearing one of four handled names (the tower-based one by moving
 * its tower), and fixes the target count at 5. Update polls Level.TargetsInfo periodically. Once
 * exactly that many targets are dead, it stops the sniper and starts the base class's delay before
 * the result is shown.
 */
using UnityEngine;
using UnityStandardAssets.Water;

public class LevelRiver : LevelSettingsBase
{
    /// <summary>
    /// The first check comes 5 seconds after start, then every DELAY_VERIFY (6) seconds. The timer
    /// is always reset to a positive value, so the &gt; 0 guard in Update never stops polling by
    /// itself.
    /// </summary>
    private float _delayVerify = 5f;
    private const float DELAY_VERIFY = 6f;
    private bool _isHappend;
    private int _targetCount;

    // Use this for initialization
    protected override void Start()
    {
        base.Start();

        // With instancing off, trees and foliage are not drawn at all. Otherwise their draw
        // distances come from GameSettings.
        if (!GameSettings.IsDrawInstansing)
        {
            var terrain = GetComponent<Terrain>();

            terrain.drawTreesAndFoliage = false;
        }
        else
        {
            var terrain = GetComponent<Terrain>();
            terrain.detailObjectDistance = GameSettings.GrassRange;
            terrain.treeDistance = GameSettings.TreeRange;
        }

        var qualityLevel = QualitySettings.GetQualityLevel();
        // Low-memory devices and quality levels 0 to 2 switch every Water object to Simple mode.
        if (MemoryHelper.IsLowMemoryDevice() || qualityLevel <= 2)
        {
            foreach (var water in FindObjectsOfType(typeof(Water)))
            {
                var waterObject = water as Water;
                if (waterObject != null)
                {
                    waterObject.waterMode = Water.WaterMode.Simple;
                }
            }
        }

        PrepareGui();
        SetRandomEnvironment(720f, 770f, -5f, 15f, 15f, 95f, 6, 20);
        _targetCount = 5;

        GameObject[] soladiers = GameObject.FindGameObjectsWithTag("EnemySoldier");

        foreach (var soldier in soladiers)
        {
            if (soldier.transform.name == "Soldier")
            {
                SetRandomPosition(new Vector3(-150f, 62f, 55f), 50, soldier.transform);
            }

            if (soldier.transform.name == "Soldier1")
            {
                SetRandomPosition(new Vector3(85f, 62f, -150f), 50f, soldier.transform);
            }

            if (soldier.transform.name == "Soldier2")
            {
                SetRandomPosition(new Vector3(25f, 40f, 50f), 20f, soldier.transform);
            }

            if (soldier.transform.name == "Soldier3")
            {
                // The tower is moved instead of the soldier, without random rotation. The soldier
                // is then set 1.33 units above the tower's world position. If there is no object
                // named Tower, the soldier stays where it is.
                var tower = GameObject.Find("Tower");
                if (tower != null)
                {
                    SetRandomPosition(new Vector3(75f, 51f, 125f), 50f, tower.transform, false);
                    soldier.transform.position = new Vector3(tower.transform.position.x, tower.transform.position.y + 1.33f, tower.transform.position.z);
                }
            }
        }

    }

    /// <summary>
    /// Offsets x and z independently by 0 to radius, each with a random sign; an even draw from 0
    /// to 9 keeps the offset positive. The point therefore lies in a square of side 2 × radius
    /// around center: radius 50 around (-150, 62, 55) gives x from -200 to -100. Height stays at
    /// center.y, and the position is local to the parent. The optional rotation turns forward
    /// toward a random direction in the XZ plane.
    /// </summary>
    private void SetRandomPosition(Vector3 center, float radius, Transform soldier, bool isRotate = true)
    {
        var x = Random.Range(0, radius);
        var offsetX = Random.Range(0, 10) % 2 == 0 ? x : -x;
        var z = Random.Range(0, radius);
        var offsetZ = Random.Range(0, 10) % 2 == 0 ? z : -z;

        var offsetVector = new Vector3(center.x + offsetX, center.y, center.z + offsetZ);
        soldier.localPosition = offsetVector;

        if (isRotate)
        {
            var rotateVector = new Vector3(Random.Range(-800, 800), 0f, Random.Range(-800, 800));
            soldier.rotation = Quaternion.FromToRotation(Vector3.forward, rotateVector);
        }
    }

    protected override void Update()
    {
        base.Update();

        // All checks stop once the battle has ended in any way or the win was already recorded.
        if (!Level.IsSniperKilled && !Level.IsLevelTimeExpired && !Level.IsExitFromBattle && !_isHappend && _delayVerify > 0)
        {
            _delayVerify -= Time.deltaTime;
            if (_delayVerify <= 0)
            {
                _delayVerify = DELAY_VERIFY;

                if (Level.IsBigShot)
                {
                    Level.IsBigShot = false;
                }
                int deadCount = 0;
                foreach (var item in Level.TargetsInfo)
                {
                    if (item.Value.IsDead)
                    {
                        deadCount++;
                    }
                }

                // The level is won only when the dead count equals 5 exactly.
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
