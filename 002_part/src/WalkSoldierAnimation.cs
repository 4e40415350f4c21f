using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A soldier that walks his route, point after point, until the battle reaches him. Aiming stops
/// him. Told to fire, he either panics (IsAllowPanic) and runs his route at double speed without
/// shooting, or runs to FinalRunPosition first (IsRunToShot) and shoots from there, or shoots at
/// once.
/// </summary>
public class WalkSoldierAnimation : SoldierShotAnimation
{
    [SerializeField]
    private List<Vector3> _runPoints = new List<Vector3>();
    [SerializeField]
    private Vector3 _finalRunPosition;
    public float meshMoveSpeed = 1f;
    private int _curretRunPoint;
    private bool _isRun;

    public bool IsAllowPanic { get; set; }
    public bool IsRunToShot { get; set; }

    public List<Vector3> RunPoints
    {
        get { return _runPoints; }
        set { _runPoints = value; }
    }

    public Vector3 FinalRunPosition
    {
        get { return _finalRunPosition; }
    }

    public override bool Fire
    {
        set
        {
            if (value && !StopAnimation && (IsAllowPanic || (IsRunToShot && (FinalRunPosition - transform.position).magnitude > 3f)))
            {
                _isRun = true;
                GetComponent<Animation>().CrossFade("Run");
                return;
            }
            base.Fire = value;
            if (!value && !StopAnimation && !_isRun)
            {
                GetComponent<Animation>().CrossFade("RelaxedWalk");
            }
        }
    }

    protected override void Start()
    {
        base.Start();
        GetComponent<Animation>().Play("RelaxedWalk");
    }

    protected override void Update()
    {
        base.Update();
        if (StopAnimation || fire || (Aim && !_isRun))
        {
            Level.SetSpeed(_currentTransform, 0);
            return;
        }
        bool isRunToShot = _isRun && !IsAllowPanic;
        if (isRunToShot && (FinalRunPosition - _currentTransform.position).magnitude <= 3f)
        {
            _isRun = false;
            base.Fire = true;
            return;
        }
        if (!isRunToShot && (_runPoints[_curretRunPoint] - _currentTransform.position).magnitude <= 2f)
        {
            _curretRunPoint = (_curretRunPoint + 1) % _runPoints.Count;
        }
        Vector3 path = (isRunToShot ? FinalRunPosition : _runPoints[_curretRunPoint]) - _currentTransform.position;
        Vector3 movedir = new Vector3(path.x, 0f, path.z).normalized;
        float speed = _isRun ? meshMoveSpeed * 2f : meshMoveSpeed;
        _currentTransform.rotation = Quaternion.FromToRotation(Vector3.forward, movedir);
        _currentTransform.position += speed * Time.deltaTime * movedir;
        // Kilometres per hour, as the other soldiers report it.
        Level.SetSpeed(_currentTransform, speed / 1000 * 60 * 60);
    }
}
