/*
 * Keeps level-wide state in static members that every script can read and write. SetDead and
 * SetSpeed record per-target data keyed by Unity instance ID, Clear resets the state between
 * levels, and StopSniper freezes the scene by pausing enemies and stripping the player of control.
 * The values live until Clear is called.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public static class Level
{
    /// <summary>
    /// Keys come from Transform.GetInstanceID(), so each record belongs to one transform object in
    /// the running session.
    /// </summary>
    public static Dictionary<int, TargetInfo> TargetsInfo = new Dictionary<int, TargetInfo>();
    public static Dictionary<int, TargetOtherInfo> TargetsOtherInfo = new Dictionary<int, TargetOtherInfo>();

    public static Vector3 LastShotDirection { get; set; }
    public static bool IsBigShot { get; set; }
    public static bool IsSniperKilled { get; set; }
    public static bool IsEnemySniperKilled { get; set; }
    public static bool IsLevelTimeExpired { get; set; }
    public static int Points { get; set; }
    public static TimeSpan LevelTime { get; set; }
    public static bool IsSilencerShot { get; set; }
    public static bool IsHappyEndOnlyOneKill { get; set; }
    private static bool _isExitFromBattle;
    public static bool IsExitFromBattle
    {
        get { return _isExitFromBattle; }
        set
        {
            _isExitFromBattle = value;
        }
    }

    public static int ShotCount { get; set; }
    public static string AlternateFailedLevelResult { get; set; }
    public static int CartridgeOnLevel { get; set; }
    public static bool IsUseTracerBullets { get; set; }

    /// <summary>
    /// Creates the target's record on first use, then overwrites its fields, so a second call for
    /// the same transform updates the same record.
    /// </summary>
    public static void SetDead(Transform transform, string name, Vector3 playerPosition)
    {
        int id = transform.GetInstanceID();
        if (!TargetsInfo.ContainsKey(id))
        {
            TargetsInfo.Add(id, new TargetInfo());
        }
        TargetsInfo[id].IsDead = true;
        // Straight-line distance between target and player, e.g. positions (0,0,30) and (0,0,0)
        // give a Range of 30.
        TargetsInfo[id].Range = (transform.position - playerPosition).magnitude;
        TargetsInfo[id].Name = name;

        // If no Points component is found, the record's Points keeps its earlier value, which is 0
        // for a new record.
        var points = transform.GetComponentInChildren<Points>();
        if (points != null)
        {
            TargetsInfo[id].Points = points.Point;
        }

        IsOneSoldierIsDead = true;
        // TargetInfo is a class, so this struct holds a reference to the same record stored in
        // TargetsInfo, not a copy of it.
        KilledSoldier = new KilledSoldier
        {
            ID = id, 
            TargetInfo = TargetsInfo[id]
        };
    }

    public static KilledSoldier KilledSoldier { get; set; }
    public static bool IsOneSoldierIsDead { get; set; }
    public static bool IsShowInfoText { get; set; }
    public static string LevelName { get; set; }
    public static bool IsNetworkWasLoaded { get; set; }

    public static void SetSpeed(Transform transform, float speed)
    {
        int id = transform.GetInstanceID();
        if (!TargetsOtherInfo.ContainsKey(id))
        {
            TargetsOtherInfo.Add(id, new TargetOtherInfo());
        }
        TargetsOtherInfo[id].Speed = speed;
    }

    /// <summary>
    /// Most flags go back to false, but tracer bullets go back to true. KilledSoldier becomes a
    /// default struct whose TargetInfo is null.
    /// </summary>
    public static void Clear()
    {
        IsNetworkWasLoaded = false;
        LevelTime = TimeSpan.Zero;
        AlternateFailedLevelResult = "";
        LevelName = "";
        IsLevelTimeExpired = false;
        IsSniperKilled = false;
        IsEnemySniperKilled = false;
        IsBigShot = false;
        IsSilencerShot = false;
        IsHappyEndOnlyOneKill = false;
        IsExitFromBattle = false;
        ShotCount = 0;
        Points = 0;
        TargetsInfo.Clear();
        TargetsOtherInfo.Clear();
        CartridgeOnLevel = 0;
        IsOneSoldierIsDead = false;
        IsShowInfoText = false;
        KilledSoldier = new KilledSoldier();
        IsUseTracerBullets = true;
    }

    public static void StopSniper(bool isKilled = false)
    {
        // DontRequireReceiver lets enemies without a Pause method be skipped without an error.
        var enemies = GameObject.FindGameObjectsWithTag("EnemySoldier");
        foreach (var enemy in enemies)
        {
            enemy.transform.SendMessage("Pause", true, SendMessageOptions.DontRequireReceiver);
        }

        var sniperComponents = GameObject.FindGameObjectsWithTag("SniperComponent");
        foreach (var sniperComponent in sniperComponents)
        {
            sniperComponent.SetActive(false);
        }

        var player = GameObject.FindGameObjectWithTag("Player");
        if (player != null)
        {
            var cc = player.GetComponent<CharacterController>();
            if (cc != null)
            {
                cc.enabled = false;
            }
            // Every MonoBehaviour on the player object is disabled, which stops its Update calls.
            var behaviours = player.GetComponents<MonoBehaviour>();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                behaviour.enabled = false;
            }
            for (int i = 0; i < player.transform.childCount; i++)
            {
                var childTransform = player.transform.GetChild(i);
                // Every child except FPSCommonComponents is hidden; inside FPSCommonComponents
                // every direct child except Main Camera is hidden, so the view stays live.
                if (childTransform.name != "FPSCommonComponents")
                {
                    childTransform.gameObject.SetActive(false);
                }
                else
                {
                    // GetComponentInChildren<Transform>() finds this object's own Transform first,
                    // and enumerating a Transform walks its direct children.
                    foreach (Transform children in childTransform.GetComponentInChildren<Transform>())
                    {
                        if (children.name != "Main Camera")
                        {
                            children.gameObject.SetActive(false);
                        }
                    }
                }
            }

            // On death the camera's children are hidden too. The player gets a thin 0.5 x 1.5 x
            // 0.01 box collider and a 60 kg rigidbody, so physics now moves the player.
            if (isKilled)
            {
                var mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
                if (mainCamera != null)
                {
                    foreach (Transform children in mainCamera.GetComponentInChildren<Transform>())
                    {
                        children.gameObject.SetActive(false);
                    }
                }
                var boxCollider = player.AddComponent<BoxCollider>();
                boxCollider.size = new Vector3(0.5f, 1.5f, 0.01f);
                boxCollider.center = new Vector3(0, 0.5f, 0);
                var rb = player.AddComponent<Rigidbody>();
                rb.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
                rb.mass = 60;

            }
        }
    }
}

/// <summary>
/// One target's state at death: distance from the player, name and points.
/// </summary>
public class TargetInfo
{
    public bool IsDead { get; set; }
    public float Range { get; set; }
    public string Name { get; set; }
    public int Points { get; set; }
}

/// <summary>
/// The last recorded kill: the target's instance ID and its shared TargetInfo record.
/// </summary>
public struct KilledSoldier
{
    public int ID { get; set; }
    public TargetInfo TargetInfo { get; set; }
}

public class TargetOtherInfo
{
    public float Speed { get; set; }
}
