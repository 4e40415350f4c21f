using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A crouching soldier that holds its fire until it notices the player: the player comes within
/// RangeDetect of one of the points it watches, or, once IsPlayerDetected, within the range for his
/// stance. Then it turns its bursts on him.
/// </summary>
public class WaitingCroachSoldier : ShotingCroachSoldier
{
    [SerializeField]
    private List<Vector3> _detectPositions = new List<Vector3>();
    [SerializeField]
    private float _rangeDetect = 6f;
    private bool _isNoticed;

    public List<Vector3> DetectPositions
    {
        get { return _detectPositions; }
    }

    public float RangeDetect
    {
        get { return _rangeDetect; }
    }

    protected override void SendFire(bool isFire)
    {
        base.SendFire(isFire && _isNoticed);
    }

    protected override void Update()
    {
        if (!StopAnimation && !_isNoticed)
        {
            float distance = (_targetTransform.position - _currentTransform.position).magnitude;
            _isNoticed = IsPlayerDetected && ((distance < WalkDetectFire && WeaponState.WalkMode == SniperState.Walk) || (distance < CroachDetectFire && WeaponState.WalkMode == SniperState.Crouch));
            for (int i = 0; i < DetectPositions.Count && !_isNoticed; i++)
            {
                _isNoticed = (DetectPositions[i] - _targetTransform.position).magnitude <= RangeDetect;
            }
            if (_isNoticed)
            {
                UpdateShotTargetAfterSniperBoom();
                SendFire(true);
            }
        }
        base.Update();
    }
}
