/*
 * Runs the arcade level. Start sets terrain drawing from GameSettings and places the crouching
 * shooter and each attack soldier found under the EnemySoldier tag. Update then checks Level every
 * few seconds. A check may clone the tracked crouching soldier, send a larger wave once every
 * current attack soldier is listed in Level.TargetsInfo, and end the level through
 * Level.StopSniper once enough targets are dead. Checks stop when the sniper is killed, time runs
 * out, the player leaves the battle or the win is reached.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Arcade скрипт: аркадный режим
/// </summary>
public class ArcadeScript : LevelSettingsBase
{
    public Transform _shotingCroach { get;set; }
    private const float DELAY_VERIFY = 6.0f;
    /// <summary>
    /// Seconds left before the next check: the first check comes after 5 seconds and later ones
    /// every DELAY_VERIFY seconds.
    /// </summary>
    float _delayVerify = 5;
    bool _isHappend;
    List<Transform> _attackTransform=new List<Transform>();
    /// <summary>
    /// Wave counter. Each new wave holds this many clones after it is incremented, so waves of 2,
    /// 3, 4, 5 and 6 soldiers come before the limit of 5 stops further waves.
    /// </summary>
    int attackReseruction = 1;
    int _targetCount;
    protected override void Start()
    {
        base.Start();

        // With instancing off, trees and foliage are not drawn at all; otherwise the draw
        // distances come from the user's range settings.
        if (!GameSettings.IsDrawInstansing)
        {
            GetComponent<Terrain>().drawTreesAndFoliage = false;
        }
        else
        {
            GetComponent<Terrain>().detailObjectDistance = GameSettings.GrassRange;
            GetComponent<Terrain>().treeDistance = GameSettings.TreeRange;
        }

        PrepareGui();
        SetRandomEnvironment(740,
               760,
               24,
               40,
               65,
               75,
               9,
               21);
        // The level is won once 20 entries in TargetsInfo are dead; kills between two checks may
        // take the count past 20.
        _targetCount = 20;
        var targets = GameObject.FindGameObjectsWithTag("EnemySoldier");
        foreach (var target in targets)
        {
            if (target.transform.name == "SoldierCroach")
            {
                _shotingCroach = target.transform;
                if (_shotingCroach != null)
                {
                    SetRandomCroachSoldierPosition(_shotingCroach);

                }
            }
            if (target.transform.name == "AttackSoldier")
            {
                SetRandomSniperSoldierPosition(target.transform);
                // The soldier first gets a sniper position and is then moved up to 3 units from it
                // on each horizontal axis.
                SetRandomPosition(target.transform.position, 3, target.transform);
                _attackTransform.Add(target.transform);
            }
        }

    }

    /// <summary>
    /// Offsets a soldier from center by a random amount of at most radius on X and on Z, keeping Y,
    /// then turns it to a random horizontal heading.
    /// </summary>
    private void SetRandomPosition(Vector3 center, float radius, Transform soldier)
    {
        float randomX = UnityEngine.Random.Range(0.0f, radius);
        // Random.Range(0, 10) on ints yields 0 to 9, five of them even, so each sign is equally
        // likely; for example, randomX 1.7 becomes 1.7 or -1.7.
        float x = UnityEngine.Random.Range(0, 10) % 2 == 0 ? randomX : -randomX;
        float randomZ = UnityEngine.Random.Range(0.0f, radius);
        float z = UnityEngine.Random.Range(0, 10) % 2 == 0 ? randomZ : -randomZ;
        var pos=new Vector3(center.x + x, center.y,center.z + z);
        soldier.localPosition = pos;

        // A random facing in the horizontal plane.
        var dir =
            new Vector3(UnityEngine.Random.Range(-800, 800), 0, 
                UnityEngine.Random.Range(-800, 800));

        soldier.rotation  = Quaternion.FromToRotation(Vector3.forward,dir);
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
                    // Resetting here keeps _delayVerify positive, so the countdown repeats every
                    // DELAY_VERIFY seconds.
                    _delayVerify = DELAY_VERIFY;
                    // A crouching soldier is cloned only when the tracked one is listed in
                    // TargetsInfo and the resurrection count is below its limit. The clone becomes
                    // the tracked one, so the next clone is made from it.
                    if (_shotingCroach != null
                        && CurrentResurrectionCroachCount < ResurrectionCroachCount
                        && Level.TargetsInfo.ContainsKey(_shotingCroach.GetInstanceID())
                        )
                    {
                        var copy = Instantiate(_shotingCroach.gameObject);
                        if (copy != null)
                        {
                            _shotingCroach = copy.transform;
                            Soldier2AnimationScript animationScript =
                                _shotingCroach.GetComponent<Soldier2AnimationScript>();
                            if (animationScript != null)
                            {
                                animationScript.ResurrectionMove(false);
                            }
                            SetRandomCroachSoldierPosition(_shotingCroach);
                        }
                    }
                    // Counts how many soldiers of the current wave are listed in TargetsInfo; a
                    // new wave comes only when all of them are.
                    int count = 0;
                    for (var index = 0; index < _attackTransform.Count; index++)
                    {
                        var attackSoldier = _attackTransform[index];
                        if (Level.TargetsInfo.ContainsKey(attackSoldier.GetInstanceID()))
                        {
                            count++;
                        }
                    }
                    Debug.Log(count);
                    if (count == _attackTransform.Count 
                        && attackReseruction<=5)
                    {
                        attackReseruction++;
                        // The new wave is cloned from the first soldier of the current wave, so
                        // the list must hold at least one entry at this point.
                        var attackSoldier = _attackTransform[0];
                        List<Transform> temp = new List<Transform>();
                        for (var index = 0; index < attackReseruction; index++)
                        {
                            var copy = Instantiate(attackSoldier.gameObject);
                            if (copy != null)
                            {
                                var newSoldier = copy.transform;
                                SetRandomSniperSoldierPosition(newSoldier);
                                SetRandomPosition(newSoldier.position, 3, newSoldier);

                                Soldier2AnimationScript animationScript =
                                    newSoldier.GetComponent<Soldier2AnimationScript>();
                                if (animationScript != null)
                                {
                                    animationScript.ResurrectionMove(true);
                                }
                                temp.Add(newSoldier);
                            }
                        }
                        // Soldiers of the old wave are marked for removal after being killed
                        // before the list switches to the new wave.
                        for (var index = 0; index < _attackTransform.Count; index++)
                        {
                            _attackTransform[index].GetComponent<Soldier2AnimationScript>().IsAutoDestroyAfterKill = true;
                        }
                        _attackTransform.Clear();
                        for (var index = 0; index < temp.Count; index++)
                        {
                            _attackTransform.Add(temp[index]);
                        }
                    }
                    if (Level.IsBigShot)
                    {
                        Level.IsBigShot = false;
                    }
                    // Counts every dead entry in TargetsInfo, earlier waves and clones included,
                    // against _targetCount.
                    int death = 0;
                    foreach (var targetInfo in Level.TargetsInfo)
                    {
                        if (targetInfo.Value.IsDead) death++;
                    }
                    // Setting _isHappend stops all later checks, and the inherited result delay
                    // starts.
                    if (death >= _targetCount)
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
