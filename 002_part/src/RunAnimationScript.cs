/*
 * Drives an enemy soldier that runs along waypoints and shoots at the camera. Start reads the
 * waypoints from Road's children, makes the body kinematic and picks a starting clip. Update then
 * moves the soldier every frame through OnAnimatorMove and re-steers it every 0.4 s through
 * UpdateMoveDirection. Once the camera is within detection range, Update stops the soldier and
 * sets Fire, which switches Update into a cycle of reload, burst and pause. StartShot begins each
 * burst and UpdateDirection turns the body toward its target, while StopAnimator ends all of this
 * by handing the body to physics and reporting the death to Level.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class RunAnimationScript : MonoBehaviour {

    /// <summary>
    /// Route behaviour: HereAndThere walks the points back and forth, StopAndRerunAfterPause runs
    /// to the last point, waits and restarts from the first, and RunAndFireToTarget heads for
    /// FinalRunPosition and opens fire from Start.
    /// </summary>
    public enum RunType
    {
        HereAndThere,
        StopAndRerunAfterPause,
        RunAndFireToTarget
    }

    public bool StopAnimation { get; set; }
    public AudioClip ShotClip {
        get {
            return _shotClip;
        }
        set {
            _shotClip = value;
        }
    }
    [SerializeField]
    private Transform Road;
    [SerializeField]
    private bool _isPlayerDetected;
    /// <summary>
    /// Detection range used while the player is in SniperState.Walk; it reads and writes
    /// _walkDetectFire rather than a field of its own. The default is 300, against 200 for
    /// crouching.
    /// </summary>
    public float RunDetectFire {
        get {
            return _walkDetectFire;
        }
        set {
            _walkDetectFire = value;
        }
    }
    [SerializeField]
    private float _croachDetectFire = 200;
    public float CroachDetectFire {
        get {
            return _croachDetectFire;
        }
        set {
            _croachDetectFire = value;
        }
    }
    [SerializeField]
    private float _walkDetectFire = 300;
    [SerializeField]
    private AudioClip _shotClip;
    public bool IsWalkNoRun {
        get {
            return _isWalkNoRun;
        }
        set {
            _isWalkNoRun = value;
        }
    }
    public bool IsStandingShot {
        get {
            return _isStandingShot;
        }
        set {
            _isStandingShot = value;
        }
    }
    public bool IsShotToPlayerPosition {
        get {
            return _isShotToPlayerPosition;
        }
        set {
            _isShotToPlayerPosition = value;
        }
    }
    /// <summary>
    /// Setting true also cross-fades to CrouchAim. While hidden, Update neither moves the soldier
    /// nor counts down the steering delay, and StartShot clears the flag.
    /// </summary>
    public bool IsHide {
        get {
            return _isHide;
        }
        set {
            _isHide = value;
            if(value) {
                GetComponent<Animation>().CrossFade("CrouchAim");
            }
        }
    }
    /// <summary>
    /// Distance per second along _movedir that OnAnimatorMove applies.
    /// </summary>
    public float meshMoveSpeed = 1.0f;
    private float lastShootTime;
    private GunShot _gunShot;
    private Transform _bulletTrace;
    private Transform _targetTransform;
    private Transform _currentTransform;
    private AudioSource _carrentAudio;
    /// <summary>
    /// Seconds left until the next waypoint re-steer; it is reset to 0.4 each time it runs out.
    /// </summary>
    private float _moveUpdateDelay;
    /// <summary>
    /// At fireRate 10, StartShot sets shootDelay to 1/10 = 0.1 s between shots.
    /// </summary>
    private float shootDelay, fireRate = 10;
    /// <summary>
    /// Shots left in the current burst, set to 6–8 by StartShot.
    /// </summary>
    private int _shootShotRounds = 0;
    [SerializeField]
    private RunType _runMode;
    [SerializeField]
    private float _soldieDifficult;
    public float SoldierDifficult {
        get {
            return _soldieDifficult;
        }
        set {
            _soldieDifficult = value;
        }
    }
    /// <summary>
    /// Magazine count. It starts at 0, so a soldier whose Fire setter does not refill it begins
    /// with a reload.
    /// </summary>
    private int _currentRounds = 0;
    private bool _isRunToShotPoint;
    public bool IsPlayerDetected {
        get {
            return _isPlayerDetected;
        }
        set {
            _isPlayerDetected = value;
        }
    }
    private bool fire;
    public List<Vector3> RunPoints {
        get {
            return _runPoints;
        }
        set {
            _runPoints = value;
        }
    }
    private float _reloadTime;
    /// <summary>
    /// _shotTimeStanding is the 3–5 s wait between bursts; _shotTimeStandingMiidle is the 0.2 s
    /// hold after a burst, and that wait is drawn when the hold ends.
    /// </summary>
    private float _shotTimeStanding;
    private double _shotTimeStandingMiidle = 0;
    public Vector3 ShotPoint {
        get {
            return _shotPoint;
        }
        set {
            _shotPoint = value;
        }
    }
    [SerializeField]
    private float _runPause;
    private bool _stopRun;
    /// <summary>
    /// _isFinishRun marks a soldier waiting at the end of a StopAndRerunAfterPause route;
    /// _currentRunPause is the time left to wait.
    /// </summary>
    private bool _isFinishRun;
    private float _currentRunPause;
    [SerializeField]
    private bool _isWalkNoRun;
    [SerializeField]
    private bool _isStandingShot;
    [SerializeField]
    private bool _isShotToPlayerPosition;
    [SerializeField]
    private bool _isHide;
    /// <summary>
    /// Setting true starts a burst at once, with a full magazine, only for RunAndFireToTarget, or
    /// for HereAndThere once the player is detected. In StopAndRerunAfterPause only the flag is
    /// set, so Update's firing branch finds an empty magazine, spends 1.5 s reloading, and then
    /// calls StartShot itself.
    /// </summary>
    public bool Fire {
        set {
            fire = value;
            if(!StopAnimation & value && RunMode == RunType.RunAndFireToTarget) {
                StartShot();
                UpdateDirection();
                _currentRounds = 30;
            } else if(!StopAnimation & value && RunMode == RunType.HereAndThere && IsPlayerDetected) {
                StartShot();
                UpdateDirection();
                _currentRounds = 30;
            }
        }
        get {
            return fire;
        }
    }

    // Use this for initialization
    void Start () {
        _mainCamera = Camera.main;
        IsForv = true;
		if(Road != null)
		{
			// Road's children, in hierarchy order, become the waypoints.
			for (int b = 0; b < Road.childCount; b++) 
			{
			    RunPoints.Add(Road.GetChild(b).position);
			}
			// The int overload of Random.Range excludes its upper bound, so any waypoint may be
			// picked. A Road with no children leaves RunPoints empty and this index throws.
			var startPoint = RunPoints[UnityEngine.Random.Range(0, RunPoints.Count)];
			// The soldier starts one unit above the chosen point, and that point is its first
			// steering target.
			transform.position = startPoint + Vector3.up;
			_curretRunPoint = startPoint;
		} else {
		    // Without a Road, RunPoints must already hold points, except in RunAndFireToTarget,
		    // which steers straight for FinalRunPosition.
		    if (RunMode != RunType.RunAndFireToTarget)
		    {
		        if (RunMode == RunType.StopAndRerunAfterPause)
		        {
		            _curretRunPoint = RunPoints[0];
		        } else
		        {
		            // IsForv was set true just above, so this picks the first point.
		            _curretRunPoint = IsForv ? RunPoints[0] : RunPoints[RunPoints.Count - 1];
		        }
		    } else
		    {
		        _curretRunPoint = FinalRunPosition;
		    }
		}
		// Every child body except the one tagged EnemySoldier is made kinematic and weightless, so
		// the animation rather than physics places the limbs; StopAnimator reverses this.
		foreach (var rigidbody in GetComponentsInChildren<Rigidbody>()) 
		{
			if(rigidbody.tag != "EnemySoldier") {
				rigidbody.useGravity = false;
				rigidbody.isKinematic = true;
			}
		}
		_gunShot = GetComponentInChildren<GunShot>();
		// If several children are named bullet_trace, the last one found is kept.
		for (int c = 0; c < _gunShot.transform.childCount; c++) {
			var child = _gunShot.transform.GetChild(c);
			if (child.name == "bullet_trace") {
				_bulletTrace = child;
			}
		}
		_targetTransform = Camera.main.transform;
		_currentTransform = transform;
		_carrentAudio = GetComponent<AudioSource> ();
        // RunAndFireToTarget opens fire at once, and since StopRun is still false, StartShot picks
        // RunFire. Other soldiers walk, or take one of two run clips at even odds, because
        // Random.Range(0, 2) returns 0 or 1.
        if (RunMode == RunType.RunAndFireToTarget)
        {
            Fire = true;
        } else if (IsWalkNoRun)
        {
            GetComponent<Animation>().Play("RelaxedWalk");
        }
        else
        {
            if (UnityEngine.Random.Range(0, 2) == 0)
            {
                GetComponent<Animation>().Play("Run");
            }
            else
            {
                GetComponent<Animation>().Play("RunAim");
            }
        }
        // The first re-steer happens 0.4 s after start.
        _moveUpdateDelay = 0.4f;
    }

    public void StopAnimator(CollisionDetectorScript.HitInfo hit)
    {
        // Later hits are ignored, so Level.SetDead is reported once.
        if(StopAnimation) {
            return;
        }
        foreach(var rigidbody in GetComponentsInChildren<Rigidbody>()) {
            if(rigidbody.tag != "EnemySoldier") {
                rigidbody.useGravity = true;
                rigidbody.isKinematic = false;
            }
        }
        StopAnimation = true;
        // Passes the soldier, the name of the part the ray hit and the camera position.
        Level.SetDead(_currentTransform, hit.RaycastHit.transform.name, _mainCamera.transform.position);
    }

    public bool IsForv
    {
        get;
        set;
    }

    public bool IsDirectionToFictionTarget { get { return _isDirectionToFictionTarget; } set { _isDirectionToFictionTarget = value; } }
    [SerializeField]
    private bool _isDirectionToFictionTarget;

	private void UpdateDirection()
	{
		// Turns the soldier only once it has stopped running; while it runs, UpdateMoveDirection
		// sets the heading instead. _targetTransform and _mainCamera both come from Camera.main,
		// so the default target and the IsShotToPlayerPosition target are both the camera
		// position, while the other cases aim at FinalRunPosition.
		if (StopRun) {
			Vector3 target = _targetTransform.position;
		    if (!IsDirectionToFictionTarget)
		    {
		        if (IsPlayerDetected)
		        {
		            var distance = (_targetTransform.position - _currentTransform.position).magnitude;
		            if ((distance < RunDetectFire && WeaponState.WalkMode == SniperState.Walk) || (distance < CroachDetectFire && WeaponState.WalkMode == SniperState.Crouch))
		            {
		                if(IsShotToPlayerPosition) {
		                    target = _mainCamera.transform.position;
		                }
		                else {
		                    target = FinalRunPosition;
		                }
		            }
		        }
		    } else {
				target = FinalRunPosition;
			}
			Vector3 direction = (target - _currentTransform.position).normalized;
			// Dropping the vertical part limits the rotation to a turn about the vertical axis, so
			// the soldier stays upright. The vector is then no longer unit length, which
			// FromToRotation does not need.
			direction = new Vector3(direction.x, 0, direction.z);
	        _currentTransform.rotation = Quaternion.FromToRotation(Vector3.forward, direction);
		}
	}

	public Vector3 FinalRunPosition
	{
		get {
			return _finalRunPosition;
		}
		set {
			_finalRunPosition = value;
		}
	}

	public void ToRun()
	{
		// Switches a walking soldier to running; only the clip and the flag change, and the move
		// speed stays meshMoveSpeed.
		IsWalkNoRun = false;
		GetComponent<Animation> ().CrossFade ("Run");
	 }

	private bool _isReload;
	private Camera _mainCamera;

	private void StartShot()
	{
		// A new burst brings the soldier out of hiding, so Update moves it again.
		IsHide = false;
		_isReload = false;
		shootDelay = 1f / fireRate;
		// lastShootTime is pushed one interval ahead, so the first shot of a burst comes
		// shootDelay (0.1 s at fireRate 10) after the burst starts.
		lastShootTime = Time.time + shootDelay;
		// The clip follows the soldier's state: RunFire while running, otherwise StandingFire or
		// CrouchFire.
		if(!StopRun) {
			GetComponent<Animation>().CrossFade("RunFire");
		}
		else if(IsStandingShot) {
			GetComponent<Animation>().CrossFade("StandingFire");
		}
		else {
			GetComponent<Animation>().CrossFade("CrouchFire");
		}
        // The integer Random.Range excludes its upper bound, so a burst is 6, 7 or 8 shots.
        _shootShotRounds = UnityEngine.Random.Range(6, 9);
        UpdateDirection();
    }

    public float MoveUpdateMagnitude { get { return _moveUpdateMagnitude; } set { _moveUpdateMagnitude = value; } }
    [SerializeField]
    private float _moveUpdateMagnitude = 2;
	private void UpdateMoveDirection()
	{
	    // RunAndFireToTarget keeps its target unchanged and only refreshes the heading.
	    if (RunMode != RunType.RunAndFireToTarget)
	    {
	        var path = _curretRunPoint - _currentTransform.position;
	        // A new waypoint is chosen only once the soldier is within MoveUpdateMagnitude
	        // (default 2) of the current one; otherwise the heading is just refreshed toward it.
	        if (path.magnitude <= MoveUpdateMagnitude)
	        {
	            // IndexOf returns the first matching position, so a route that repeats a point
	            // continues from its first occurrence.
	            int pointIndex = RunPoints.IndexOf(_curretRunPoint);
	            bool isAtFinish = false;
	            if (RunMode == RunType.HereAndThere)
	            {
	                // Ping-pong: at the last point going forward, or at the first going back, the
	                // direction flips before the step below. With 4 points, arriving at index 3
	                // while going forward sets IsForv false, and the next target is index 2.
	                if ((IsForv && pointIndex == RunPoints.Count - 1) || (!IsForv && pointIndex == 0))
	                {
	                    IsForv = !IsForv;
	                }
	            }
	            // Within 3 units of the last waypoint, the soldier crouches for RunPause seconds
	            // and then teleports to the first point to run the route again. It holds the
	            // crouch while the pause counts down, by this update's 0.4 s interval.
	            if(RunMode == RunType.StopAndRerunAfterPause) {
					path = RunPoints[RunPoints.Count-1] - _currentTransform.position;
					if (path.magnitude <= 3)
		            {
						if(!_isFinishRun) {
							_currentRunPause = RunPause;
	                        GetComponent<Animation>().CrossFade("CrouchAim");
						}
						_isFinishRun = true;
						if(_currentRunPause >= 0) {
							_currentRunPause -= 0.4f;
							if(_currentRunPause <= 0) {
		                        // The post-increment in the assignment below still reads index 0,
		                        // so the soldier is placed on the first point and targets it. The
		                        // step further down is skipped because isAtFinish is set.
		                        pointIndex = 0;
								_currentTransform.position = RunPoints[pointIndex];
								_curretRunPoint = RunPoints[pointIndex++];
								_isFinishRun = false;
								if(IsWalkNoRun) {
									GetComponent<Animation>().CrossFade("RelaxedWalk");
								} else {
									if(UnityEngine.Random.Range(0, 2) == 0) {
										GetComponent<Animation>().CrossFade("Run");
									} else {
										GetComponent<Animation>().CrossFade("RunAim");
									}
								}
							}
						}
						isAtFinish = true;
		            }
				}
	            // Outside the finish zone the index steps one way or the other and is clamped to
	            // the list, so it never passes either end.
	            if (!isAtFinish && (RunMode != RunType.StopAndRerunAfterPause || (RunMode == RunType.StopAndRerunAfterPause && pointIndex < RunPoints.Count)))
	            {
					if(IsForv) {
						pointIndex++;
					} else {
						pointIndex--;
					}
	                if (pointIndex >= RunPoints.Count)
	                {
	                    pointIndex = RunPoints.Count - 1;
	                }
	                else if (pointIndex < 0)
	                {
	                    pointIndex = 0;
	                }
	                _curretRunPoint = RunPoints[pointIndex];
	            }
	        }
	    }
		// _movedir is the horizontal unit vector to the target, which OnAnimatorMove uses for the
		// position step; the body turns to face the same way.
		_movedir = _curretRunPoint - _currentTransform.position;
        _movedir = new Vector3(_movedir.x, 0.0f, _movedir.z).normalized;
        _currentTransform.rotation = Quaternion.FromToRotation(Vector3.forward, _movedir);
	}

	public float RunPause
	{
		get {
			return _runPause;
		}
		set {
			_runPause = value;
		}
	}

    public RunType RunMode {
        get {
            return _runMode;
        }
        set {
            _runMode = value;
        }
    }

    public bool StopRun
	{
		get {
			return _stopRun;
		}
		set {
			_stopRun = value;
		}
	}

	void OnAnimatorMove()
	{
		// While reloading on the run, the soldier holds still and reports speed 0.
		if(!_isReload) {
            Vector3 position = _currentTransform.position;
            float deltaTime = Time.deltaTime;
            _currentTransform.position = position + meshMoveSpeed * deltaTime * _movedir;
            // Speed is reported as distance per second / 1000 * 3600, which turns units per second
            // into thousands of units per hour. With meshMoveSpeed 1 and deltaTime 0.02, the step
            // is 0.02, which is 1 per second and is reported as 3.6.
            Level.SetSpeed(_currentTransform, (position - _currentTransform.position).magnitude / deltaTime / 1000 * 60 * 60);
        }
		else {
			Level.SetSpeed(_currentTransform, 0);
		}
	}

    // Update is called once per frame
    void Update () {
        if (StopAnimation) {
            return;
        }
        // Movement is skipped while the soldier is stopped, waiting at the route end or hidden.
        if (!StopRun && !_isFinishRun && !_isHide) {
			OnAnimatorMove ();
        }
		if (!fire) {
            // Re-steers every 0.4 s; a hidden soldier does not count down.
            if(!IsHide && _moveUpdateDelay > 0) {
                _moveUpdateDelay -= Time.deltaTime;
                if(_moveUpdateDelay <= 0) {
                    _moveUpdateDelay = 0.4f;
                    if(!StopRun) {
                        UpdateMoveDirection();
                    }
                }
            }
            if(IsPlayerDetected) {
    			float distance = (_targetTransform.position - _currentTransform.position).magnitude;
    			// Detection compares the camera distance with the range for the player's current
    			// stance. StopRun is set before Fire, so StartShot chooses StandingFire or
    			// CrouchFire rather than RunFire.
    			if ((distance < RunDetectFire && WeaponState.WalkMode == SniperState.Walk) || (distance < CroachDetectFire && WeaponState.WalkMode == SniperState.Crouch)) {
    				StopRun = true;
    				Fire = true;
                    return;
    			}
			}
		} else if (fire) {
		    var dis = FinalRunPosition - _currentTransform.position;
			// A shooting soldier stops for good within 3 units of FinalRunPosition.
			if(dis.magnitude <= 3) {
			    StopRun = true;
			}
			// An empty magazine starts a 1.5 s reload. Only a running soldier plays the reload
			// clip and sets _isReload, which freezes its movement. The burst counter is cleared,
			// so a new burst follows the reload.
			if (_currentRounds <= 0) {
				if(!StopRun) {
					GetComponent<Animation>().CrossFade("StandingReloadM4");
					_isReload = true;
				}
                _currentRounds = 30;
                _reloadTime = 1.5f;
                _shotTimeStanding = 0;
                _shootShotRounds = 0;
            } else {
				if (_reloadTime > 0) {
				    _reloadTime -= Time.deltaTime;
				}
				else {
					// After a burst comes a 0.2 s hold. When it ends, a running soldier resumes
					// its run or walk clip, a stopped one crouches, and a 3–5 s wait before the
					// next burst is drawn.
					if(_shotTimeStandingMiidle > 0) {
						_shotTimeStandingMiidle -= Time.deltaTime;
						if(_shotTimeStandingMiidle <= 0)
						{
							if (!StopRun)
							{
							    _isReload = false;
							    if (IsWalkNoRun)
							    {
							        GetComponent<Animation>().CrossFade("RelaxedWalk");
							    }
         else
							    {
							        // Random.Range(1, 3) returns 1 or 2, so each clip has even
							        // odds.
							        if (UnityEngine.Random.Range(1, 3) == 1)
							        {
							            GetComponent<Animation>().CrossFade("Run");
							        }
                  else
							        {
							            GetComponent<Animation>().CrossFade("RunAim");
                                    }
							    }
							}
                else
							{
							    GetComponent<Animation>().CrossFade("CrouchAim");
							}
							_shotTimeStanding = UnityEngine.Random.Range(3f, 5f);
					    }
                    }
					else {
						// The magazine holds 30 and bursts are 6–8 shots. With 2 rounds left, a
						// 7-shot burst stops after 2 shots, and the next frame's empty-magazine
						// check starts the reload and clears the rest of the burst.
						if (_reloadTime <= 0 && _currentRounds > 0) {
							if(_shootShotRounds > 0)
							{
								// Fires at most one shot per frame, and only once shootDelay has
								// passed since the last shot.
								if (Time.time > lastShootTime) {
									_currentRounds -= 1;
									_shootShotRounds -= 1;
									lastShootTime = Time.time + shootDelay;
									_carrentAudio.PlayOneShot(_shotClip);
                                    // One random offset within ±SoldierDifficult is added to all
                                    // three axes, so the miss lies along the (1,1,1) diagonal.
                                    // SoldierDifficult 0 aims exactly at the point 0.3 below the
                                    // camera or, with IsDirectionToFictionTarget, at ShotPoint.
                                    var spread = UnityEngine.Random.Range(-SoldierDifficult, SoldierDifficult);
									Vector3 target = !IsDirectionToFictionTarget ? _targetTransform.position + (Vector3.down * 0.3f) : ShotPoint;
									Vector3 direction = (new Vector3(target.x + spread, target.y + spread, target.z + spread) - _bulletTrace.position).normalized;
                                    _bulletTrace.rotation = Quaternion.FromToRotation(Vector3.forward, direction);
									_gunShot.ChangeState(true);
								}
								// A soldier still running keeps steering between waypoints while
								// it fires.
								if (!StopRun && _moveUpdateDelay > 0) {
						            _moveUpdateDelay -= Time.deltaTime;
						            if (_moveUpdateDelay <= 0) {
						                _moveUpdateDelay = 0.4f;
						                UpdateMoveDirection();
						            }
						        }
								if(_shootShotRounds <= 0) {
									if(IsStandingShot) {
										GetComponent<Animation>().CrossFade("StandingAim");
									}
									else if(!StopRun) {
										GetComponent<Animation>().CrossFade("RunAim");
									}
									else {
										GetComponent<Animation>().CrossFade("CrouchAim");
									}
									_shotTimeStandingMiidle = 0.2f;
								}
							} else {
								// With no burst left, the wait between bursts counts down; if no
								// wait is set, the next burst starts at once.
								if(_shotTimeStanding > 0) {
									_shotTimeStanding -= Time.deltaTime;
									if(_shotTimeStanding <= 0) {
										StartShot();
		                            }
								} else {
									StartShot();
								}
							}
                        }
                    }
                }
            }
        }
	}

    /// <summary>
    /// Creates the waypoint list before Start adds Road's points to it.
    /// </summary>
    public RunAnimationScript()
    {
        _runPoints = new List<Vector3>();
    }
}
