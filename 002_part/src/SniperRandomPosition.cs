/*
 * Places a sniper at a random spawn point, turns it toward the first detection position, and makes
 * it start firing once the target comes within range of any detection position. Start runs the
 * base setup, picks the spawn point, sets ShotRounds and fireRate to 10, then sets the facing.
 * After that, Update checks for detection each frame until Fire becomes true.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SniperRandomPosition : SniperAnimation
{
    #region Field members
    private List<Vector3> _detectPositions = new List<Vector3>();
    [SerializeField]
    private float _rangeDetect = 6f;
    private List<Vector3> _usedEnemyPositions = new List<Vector3>();
    #endregion

    #region Properties       
    public List<Vector3> RandomEnemyPositions
    {
        get { return _randomPositions; }
        set { _randomPositions = value; }
    }

    public List<Vector3> DetectPositions
    {
        get { return _detectPositions; }
        set { _detectPositions = value; }
    }

    public float RangeDetect
    {
        get { return _rangeDetect; }
        set { _rangeDetect = value; }
    }

    #endregion

    #region methods
    /// <summary>
    /// Set random position from random enemy collection
    /// </summary>
    /// <param name="soldier"></param>
    protected virtual void SetRandomPosition(Transform soldier)
    {
        // Once every spawn point has been used, the used list is cleared, so spawn points repeat
        // only after a full round.
        if (_usedEnemyPositions.Count == RandomEnemyPositions.Count)
        {
            _usedEnemyPositions.Clear();
        }

        // While nothing has been used yet, the full list itself serves as the free list and no
        // copy is made.
        var freePositions = RandomEnemyPositions;

        if (_usedEnemyPositions.Count > 0)
        {
            freePositions = new List<Vector3>();

            for (int i = 0; i < RandomEnemyPositions.Count; i++)
            {
                var pos = RandomEnemyPositions[i];

                var isUnused = true;

                for (int j = 0; j < _usedEnemyPositions.Count; j++)
                {
                    var usedPos = _usedEnemyPositions[j];

                    // Vector3 == in Unity allows a tiny tolerance, so positions that are almost
                    // equal count as already used.
                    if (pos == usedPos)
                    {
                        isUnused = false;
                        break;
                    }
                }

                if (isUnused == true)
                {
                    freePositions.Add(pos);
                }
            }
        }

        // The int overload of Range leaves out the upper bound. With 4 free points the index is 0
        // to 3. With none it returns 0, the check below rejects it, and the position stays as it
        // was.
        var index = UnityEngine.Random.Range(0, freePositions.Count);

        if (index < freePositions.Count)
        {
            _usedEnemyPositions.Add(freePositions[index]);
            soldier.localPosition = freePositions[index];
        }
    }

    protected override void Start()
    {
        base.Start();

        SetRandomPosition(transform);

        ShotRounds = 10;
        fireRate = 10f;

        StartDirection();
    }

    public void StartDirection()
    {
        if (DetectPositions == null || DetectPositions.Count == 0)
        {
            return;
        }
        var direction = (DetectPositions[0] - _currentTransform.position).normalized;
        // Zeroing the vertical part makes the turn a pure yaw about the vertical axis.
        direction = new Vector3(direction.x, 0, direction.z);
        _currentTransform.rotation = Quaternion.FromToRotation(Vector3.forward, direction);
    }

    protected override void Update()
    {
        base.Update();

        // A dead sniper's base update only counts down to its removal; detection stops with the
        // ragdoll.
        if (StopAnimation == true)
        {
            return;
        }

        // Fire latches: once any detection position is within RangeDetect of the target (with the
        // default 6, a distance of 5 qualifies), the loop stops and does not run again.
        if (Fire == false)
        {
            for (int i = 0; i < DetectPositions.Count; i++)
            {
                float distance = (DetectPositions[i] - _targetTransform.position).magnitude;

                if (distance <= RangeDetect)
                {
                    Fire = true;
                    break;
                }
            }
        }
    }

    #endregion
}
