/*
 * Drives an enemy soldier. Start turns the ragdoll bodies off, caches the gun, audio, animator and
 * target, and picks a start waypoint from Road. Each frame, Update runs player detection and a
 * firing state machine, while OnAnimatorMove moves the body along waypoints or toward a vector.
 * The Fire property switches between the two: setting it true freezes walking and starts a burst
 * through StartShot, and setting it false resumes walking or sprinting. StopAnimator turns the
 * ragdoll on at death and ResurrectionMove undoes it, with animator parameters Speed, IsSprint,
 * IsShot, IsReload, IsAware and IsCroach carrying the state to the animation.
 */
using System;
using UnityEngine;

public partial class Soldier2AnimationScript : MonoBehaviour
{
	/// <summary>
	/// Chooses how UpdateMoveDirection picks its next target. HereAndThere walks the Road points
	/// back and forth, StopAndRerunAfterPause holds near the last point, RunAndFireToTarget keeps
	/// the current point, and RunToVectorAlgoritm chases RunToVector or the camera instead of
	/// waypoints.
	/// </summary>
	public enum RunType
	{
		HereAndThere,
		StopAndRerunAfterPause,
		RunAndFireToTarget,
		RunToVectorAlgoritm
	}

	/// <summary>
	/// Set once the soldier is dead or being destroyed. While it is true, Update returns early,
	/// SendFire does nothing and the Fire setter only stores the value; ResurrectionMove clears it.
	/// </summary>
	public bool StopAnimation { get; set; }

	[SerializeField]
	protected bool fire;

    [SerializeField]
    private Transform Road;

    [SerializeField]
    public AudioClip ShotClip;

    /// <summary>
    /// Upper bound of the random miss radius, in world units, around the target for each shot.
    /// OnAnimatorMove replaces it with SoldierDifficultAfterMovingStop when a RunToVectorAlgoritm
    /// run ends.
    /// </summary>
    [SerializeField]
    private float SoldierDifficult;

	protected float _shotTimeStanding;

	protected float _shotTimeStandingMiidle;

	protected float shootDelay;

	/// <summary>
	/// Shots per second inside a burst; StartShot turns 10 into a 0.1 second gap between shots.
	/// </summary>
	protected float fireRate = 10f;

	protected float lastShootTime;

	protected AudioSource _carrentAudio;

	/// <summary>
	/// Rounds left in the 30-round magazine; reaching zero in Update starts a 1.5 second reload.
	/// </summary>
	protected int _currentRounds;

	protected int _shootShotRounds;

    [SerializeField]
	private bool IsDefenderShot;

	protected float _reloadTime;

	protected GunShot _gunShot;

	protected Transform _bulletTrace;

    [SerializeField]
    private bool IsPlayerDetected;

	private bool _isOneFire;

    [SerializeField]
    public bool IsRunToVector;

    [SerializeField]
    public bool IsSitAfterRun;

    /// <summary>
    /// Distance at which a walking player is spotted. CroachDetectFire is the shorter range for a
    /// crouching player, who also needs to be in line of sight when IsDetectByVisual is set.
    /// </summary>
    [SerializeField]
    private float WalkDetectFire = 200f;

    [SerializeField]
    private float CroachDetectFire = 100f;

	protected float _aimDelay;

	private Transform _currentTransform;

    [SerializeField]
	private Transform _targetTransform;

	private Animator _animator;

    [SerializeField]
	public bool IsMove;

    [SerializeField]
	public bool IsAware;

	/// <summary>
	/// Seconds left before the object is destroyed after death; it is only counted down when
	/// IsAutoDestroyAfterKill is set.
	/// </summary>
	private float _delayForDestroy;

    [SerializeField]
	public float SoldierDifficultAfterMovingStop = 1f;

	public float meshMoveSpeed = 1.4f;

    [SerializeField]
	public bool IsRun;

    [SerializeField]
	private RunType _runMode;

    [SerializeField]
	private float _moveUpdateMagnitude = 2f;

	private bool _isFinishRun;

    [SerializeField]
	public float StopRange = 20f;

	private float _movespeed;

	private float _moveTimeStanding;

    [SerializeField]
	public bool IsAutoDestroyAfterKill;

    [SerializeField]
	public float MaxVisualDistanse = 200f;

    [SerializeField]
	public bool IsDetectByVisual = true;

    [SerializeField]
	private GameObject _targetTrigger;

    [SerializeField]
	public Transform HeadTranform;

	/// <summary>
	/// Cosine of the half-angle of the view cone used by See. 0.7071 is cos 45°, so the camera must
	/// lie within 45° of the head's forward axis.
	/// </summary>
	private float _eyesAngleCos = 0.7071f;

	private Camera _mainCamera;

    private Vector3[] _runPoints = new Vector3[0];

	public virtual bool Fire
	{
		get
		{
			return fire;
		}
		set
		{
			fire = value;
			// A true value while alive starts a fresh engagement: a burst is prepared, the soldier
			// turns to the target, and the magazine is refilled to 30 before Update fires any
			// shot.
			if (!StopAnimation & value)
			{
				_isOneFire = true;
				StartShot();
				UpdateDirection();
				_currentRounds = 30;
				_aimDelay = 0f;
				if (IsMove)
				{
					// Dropping Speed and IsSprint stops OnAnimatorMove from sliding the body while
					// it shoots, because that method needs Speed above 0.1 and, for a runner,
					// IsSprint.
					_animator.SetFloat("Speed", 0f);
				}
				if (IsRun)
				{
					_animator.SetBool("IsSprint", false);
				}
			}
			else if (!StopAnimation)
			{
				// Clearing the fire flag resumes walking or sprinting. Update also takes this path
				// when visual contact is lost.
				_animator.SetBool("IsShot", false);
				if (IsMove)
				{
					_animator.SetFloat("Speed", 1f);
				}
				if (IsRun)
				{
					_animator.SetBool("IsSprint", true);
				}
			}
		}
	}

	public Transform TargetTransform
	{
		get
		{
			return _targetTransform;
		}
		set
		{
			_targetTransform = value;
		}
	}

	public GameObject TargetTrigger
	{
		get
		{
			return _targetTrigger;
		}
		set
		{
			_targetTrigger = value;
		}
	}

	protected Transform CurrentTransform
	{
		get
		{
			if (_currentTransform == null)
			{
				_currentTransform = transform;
			}
			return _currentTransform;
		}
	}

	/// <summary>
	/// Waypoints for the non-vector modes; Start fills them from Road's children when Road is set.
	/// </summary>
	public Vector3[] RunPoints
	{
		get
		{
			return _runPoints;
		}
		set
		{
			_runPoints = value;
		}
	}

	private void Start()
	{
		_mainCamera = Camera.main;
		// Child bodies not tagged EnemySoldier are made kinematic without gravity, so they follow
		// the animation until StopAnimator releases them.
		Rigidbody[] rigidbodies = transform.GetComponentsInChildren<Rigidbody>();
		foreach (Rigidbody rigidbody in rigidbodies)
		{
			if (rigidbody.tag != "EnemySoldier")
			{
				rigidbody.useGravity = false;
				rigidbody.isKinematic = true;
			}
		}
		_gunShot = GetComponentInChildren<GunShot>();
		// The trace is looked up by name among the gun's direct children; if none is named
		// bullet_trace, _bulletTrace stays null.
		for (int j = 0; j < _gunShot.transform.childCount; j++)
		{
			Transform child = _gunShot.transform.GetChild(j);
			if (child.name == "bullet_trace")
			{
				_bulletTrace = child;
			}
		}
		if (Camera.main != null)
		{
			_targetTransform = Camera.main.transform;
		}
		_targetTrigger = GameObject.FindGameObjectWithTag("PlayerTrigger");
		_carrentAudio = GetComponent<AudioSource>();
		_animator = GetComponent<Animator>();
		if (IsDefenderShot)
		{
			_animator.SetBool("IsCroach", true);
		}
		// With meshMoveSpeed 1.4 the walk speed is 1.4 units per second, or 2.8 with IsRun. A
		// soldier that does not move cannot run, and its _movespeed stays 0.
		if (IsMove)
		{
			_animator.SetFloat("Speed", 1f);
			_movespeed = meshMoveSpeed;
		}
		else
		{
			IsRun = false;
		}
		if (IsRun)
		{
			_animator.SetBool("IsSprint", true);
			_movespeed *= 2f;
		}
		if (IsAware)
		{
			_animator.SetBool("IsAware", true);
		}
        // Waypoints are the world positions of Road's children in child order. The soldier is
        // placed one unit above a random one and heads for it first.
        if (RunMode != RunType.RunToVectorAlgoritm && Road != null)
        {
            RunPoints = new Vector3[Road.childCount];
            for (int i = 0; i < Road.childCount; i++)
            {
                RunPoints[i] = Road.GetChild(i).position;
            }
            // Random.Range with ints excludes the upper bound, so any waypoint, the last too, may
            // be chosen as the start point.
            Vector3 startPoint = RunPoints[UnityEngine.Random.Range(0, Road.childCount)];
            transform.position = startPoint + Vector3.up;
            _curretRunPoint = startPoint;
        }
    }

    protected virtual void StartShot()
	{
		// With fireRate 10, shootDelay is 0.1, so the burst's first shot comes no sooner than 0.1
		// seconds after this call.
		shootDelay = 1f / fireRate;
		lastShootTime = Time.time + shootDelay;
		if (_animator != null)
		{
			_animator.SetBool("IsShot", true);
			_animator.SetBool("IsReload", false);
			if (IsMove)
			{
				_animator.SetFloat("Speed", 0f);
			}
			if (IsRun)
			{
				_animator.SetBool("IsSprint", false);
			}
            // Integer Random.Range excludes the top value, so a defender fires 6 to 8 shots per
            // burst and other soldiers 3 to 5.
            _shootShotRounds = IsDefenderShot ? UnityEngine.Random.Range(6, 9) : UnityEngine.Random.Range(3, 6);
			UpdateDirection();
		}
	}

	protected virtual void SendFire(bool isFire)
	{
		if (!StopAnimation)
		{
			Fire = isFire;
		}
	}

	public virtual void UpdateDirection()
	{
		// Only the horizontal part of the direction is kept, so the soldier turns about the
		// vertical axis without tilting.
		Vector3 direction = (_targetTransform.position - CurrentTransform.position).normalized;
		direction = new Vector3(direction.x, 0f, direction.z);
		CurrentTransform.rotation = Quaternion.FromToRotation(Vector3.forward, direction);
	}

	public void StopAnimator(CollisionDetectorScript.HitInfo hit)
	{
		if (!StopAnimation)
		{
			// Releasing the ragdoll bodies hands the body to physics. The StopAnimation check
			// keeps a second hit from being handled again.
			Rigidbody[] rigidbodies = transform.GetComponentsInChildren<Rigidbody>();
			foreach (Rigidbody rigidbody in rigidbodies)
			{
				if (rigidbody.tag != "EnemySoldier")
				{
					rigidbody.useGravity = true;
					rigidbody.isKinematic = false;
				}
			}
			StopAnimation = true;
			// The death is reported with the name of the transform the ray struck and the camera
			// position.
			Level.SetDead(CurrentTransform, hit.RaycastHit.transform.name, _mainCamera.transform.position);
			_delayForDestroy = 10f;
		}
	}

	private void OnAnimatorMove()
	{
		if (!IsMove)
		{
			return;
		}
		// Movement needs every condition at once: Speed above 0.1, IsAware, not shooting, not a
		// defender, and, for a runner, the sprint flag still set.
		if (IsMove && _animator.GetFloat("Speed") > 0.1f && _animator.GetBool("IsAware") && !_animator.GetBool("IsShot") && !IsDefenderShot && (!IsRun || (IsRun && _animator.GetBool("IsSprint"))))
		{
			// Arrival test for RunToVectorAlgoritm: within 1 unit of RunToVector when chasing it,
			// otherwise within StopRange (20 by default) of the point last taken from the camera.
			// After arrival IsMove is false, so later calls return at the top, but this frame's
			// step still runs.
			if (RunMode == RunType.RunToVectorAlgoritm && ((IsRunToVector && 1f > (CurrentTransform.position - _curretRunPoint).magnitude) || (!IsRunToVector && StopRange > (CurrentTransform.position - _curretRunPoint).magnitude)))
			{
				SoldierDifficult = SoldierDifficultAfterMovingStop;
				IsMove = false;
				IsRun = false;
				_animator.SetFloat("Speed", 0f);
				_animator.SetBool("IsSprint", false);
				if (IsSitAfterRun)
				{
					_animator.SetBool("IsCroach", true);
				}
			}
			UpdateMoveDirection();
			Vector3 position = CurrentTransform.position;
			float deltaTime = Time.deltaTime;
			CurrentTransform.position = position + _movespeed * deltaTime * _movedir;
			// Step length divided by deltaTime gives units per second, and the /1000*3600 scaling
			// turns 2.8 units per second into a reported 10.08.
			Level.SetSpeed(CurrentTransform, (position - CurrentTransform.position).magnitude / deltaTime / 1000f * 60f * 60f);
		}
		else
		{
			Level.SetSpeed(CurrentTransform, 0f);
		}
	}

	public RunType RunMode
	{
		get
		{
			return _runMode;
		}
		set
		{
			_runMode = value;
		}
	}

	public float MoveUpdateMagnitude
	{
		get
		{
			return _moveUpdateMagnitude;
		}
		set
		{
			_moveUpdateMagnitude = value;
		}
	}

	/// <summary>
	/// Direction of travel along RunPoints, where true steps to higher indices. It defaults to
	/// false, so the first advance goes toward index 0.
	/// </summary>
	public bool IsForv { get; set; }

	private void UpdateMoveDirection()
	{
		if (RunMode == RunType.RunToVectorAlgoritm)
		{
            // In vector mode the target is refreshed every frame, so the soldier follows a moving
            // camera.
            _curretRunPoint = IsRunToVector ? RunToVector : _mainCamera.transform.position;
		}
		else if (RunMode != RunType.RunAndFireToTarget)
		{
			// A waypoint counts as reached within MoveUpdateMagnitude (2 by default), and only
			// then is the next one chosen.
			Vector3 offset = _curretRunPoint - CurrentTransform.position;
			if (offset.magnitude <= MoveUpdateMagnitude)
			{
				// IndexOf compares Vector3 values for equality. A point that is not in the array
				// gives -1, and the current target is kept.
				int index = Array.IndexOf(RunPoints, _curretRunPoint);
				if (index >= 0)
				{
					// HereAndThere reverses at either end. With 4 points, reaching index 3 while
					// moving forward flips IsForv, so the next target is index 2.
					if (RunMode == RunType.HereAndThere && ((IsForv && index == RunPoints.Length - 1) || (!IsForv && index == 0)))
					{
						IsForv = !IsForv;
					}
					bool isAtLastPoint = false;
					if (RunMode == RunType.StopAndRerunAfterPause)
					{
						// StopAndRerunAfterPause stops advancing once the soldier is within 3
						// units of the last point, so the current target is kept there.
						offset = RunPoints[RunPoints.Length - 1] - CurrentTransform.position;
						isAtLastPoint = offset.magnitude <= 3f;
					}
					if (!isAtLastPoint && (RunMode != RunType.StopAndRerunAfterPause || (RunMode == RunType.StopAndRerunAfterPause && index < RunPoints.Length)))
					{
						if (IsForv)
						{
							index++;
						}
						else
						{
							index--;
						}
						// The clamp keeps the other modes at an end point instead of wrapping, so
						// moving forward from the last index stays on it.
						if (index >= RunPoints.Length)
						{
							index = RunPoints.Length - 1;
						}
						else if (index < 0)
						{
							index = 0;
						}
                        _curretRunPoint = RunPoints[index];
                    }
				}
			}
		}
		// The heading is flattened and normalized, and the body is turned to it before
		// OnAnimatorMove applies the step.
		_movedir = _curretRunPoint - CurrentTransform.position;
		_movedir = new Vector3(_movedir.x, 0f, _movedir.z).normalized;
		CurrentTransform.rotation = Quaternion.FromToRotation(Vector3.forward, _movedir);
	}

	/// <summary>
	/// Reverses StopAnimator: ragdoll bodies go kinematic again and the dead flag is cleared. A
	/// root Rigidbody is added only if missing, with X and Z position and all rotation frozen and a
	/// mass of 60. Passing true restarts walking.
	/// </summary>
	public void ResurrectionMove(bool isMove)
	{
		Rigidbody[] rigidbodies = transform.GetComponentsInChildren<Rigidbody>();
		foreach (Rigidbody rigidbody in rigidbodies)
		{
			if (rigidbody.tag != "EnemySoldier")
			{
				rigidbody.useGravity = false;
				rigidbody.isKinematic = true;
			}
		}
		StopAnimation = false;
		if (transform.GetComponent<Rigidbody>() == null)
		{
			transform.gameObject.AddComponent<Rigidbody>();
			Rigidbody body = transform.GetComponent<Rigidbody>();
			body.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
			body.mass = 60f;
		}
		if (transform.GetComponent<Collider>() != null)
		{
			transform.GetComponent<Collider>().enabled = true;
		}
		Animator animator = transform.GetComponent<Animator>();
		if (animator != null)
		{
			animator.enabled = true;
			_animator = animator;
		}
		Animation animation = transform.GetComponent<Animation>();
		if (animation != null)
		{
			animation.enabled = true;
		}
		MiniMap miniMap = UnityEngine.Object.FindObjectOfType<MiniMap>();
		if (miniMap != null)
		{
			miniMap.Recreate();
		}
		if (isMove)
		{
			IsMove = true;
			_animator.SetFloat("Speed", 1f);
		}
	}

	private void Update()
	{
		// The destroy countdown runs before the StopAnimation check, because it has to tick while
		// the soldier is dead.
		if (IsAutoDestroyAfterKill && _delayForDestroy > 0f)
		{
			_delayForDestroy -= Time.deltaTime;
			if (_delayForDestroy <= 0f)
			{
				StopAnimation = true;
				UnityEngine.Object.Destroy(gameObject);
			}
		}
		if (StopAnimation)
		{
			return;
		}
		// Idle branch, where detection depends on the player's stance. A walking player within 200
		// units triggers fire; a crouching one within 100 does so only with line of sight when
		// IsDetectByVisual is set. Otherwise the view cone in See decides.
		if (!fire && IsPlayerDetected)
		{
			float distance = (_targetTransform.position - CurrentTransform.position).magnitude;
			if ((distance < WalkDetectFire && WeaponState.WalkMode == SniperState.Walk) || (distance < CroachDetectFire && WeaponState.WalkMode == SniperState.Crouch && (!IsDetectByVisual || (IsDetectByVisual && DetectPlayerByVisual()))))
			{
				Fire = true;
			}
			else if (IsDetectByVisual && See())
			{
				Fire = true;
			}
			// A reload left over from the last engagement keeps counting down while idle, and when
			// it ends the soldier faces the target again.
			if (!fire && _reloadTime > 0f)
			{
				_reloadTime -= Time.deltaTime;
				if (_reloadTime <= 0f)
				{
					_animator.SetBool("IsReload", false);
					UpdateDirection();
				}
			}
		}
		else if (!fire && _aimDelay > 0f)
		{
			// When the aim delay runs out, IsAware is set only if the soldier has never opened
			// fire; after a first engagement it is cleared instead.
			_aimDelay -= Time.deltaTime;
			if (_aimDelay <= 0f && !fire)
			{
				if (!_isOneFire)
				{
					_animator.SetBool("IsAware", true);
				}
				else
				{
					_animator.SetBool("IsAware", false);
				}
				if (IsRun)
				{
					_animator.SetBool("IsSprint", true);
				}
			}
		}
		else if (fire)
		{
			// Firing state machine, checked in order: empty magazine, reload in progress, short
			// pause after a burst, standing time between bursts, then the burst itself.
			if (_currentRounds <= 0)
			{
				_animator.SetBool("IsReload", true);
				if (IsRun)
				{
					_animator.SetBool("IsSprint", false);
				}
				// Zeroing the standing time and burst size drops the unfinished burst. After the
				// 1.5 second reload, a new burst comes from StartShot unless a post-burst pause is
				// still pending.
				_currentRounds = 30;
				_reloadTime = 1.5f;
				_shotTimeStanding = 0f;
				_shootShotRounds = 0;
			}
			else if (_reloadTime > 0f)
			{
				_reloadTime -= Time.deltaTime;
			}
			else if (_shotTimeStandingMiidle > 0f)
			{
				_shotTimeStandingMiidle -= Time.deltaTime;
				// After the 0.2 second pause the soldier stands between bursts: a runner 5 to 10
				// seconds while sprinting again, a defender 3 to 5 crouched, and others 3 to 5
				// when static or 5 to 10 when walking.
				if (_shotTimeStandingMiidle <= 0f)
				{
					if (IsRun)
					{
                        _animator.SetBool("IsSprint", true);
                        _shotTimeStanding = UnityEngine.Random.Range(5f, 10f);
					}
					else if (IsDefenderShot)
					{
						_animator.SetBool("IsCroach", true);
						UpdateDirection();
                        _shotTimeStanding = UnityEngine.Random.Range(3f, 5f);
					}
					else
					{
						_animator.SetBool("IsAware", true);
						UpdateDirection();
                        _shotTimeStanding = !IsMove ? UnityEngine.Random.Range(3f, 5f) : UnityEngine.Random.Range(5f, 10f);
					}
					// _moveTimeStanding marks one second into the standing time. For example, 6
					// seconds of standing gives 5, so walking resumes once fewer than 5 seconds
					// remain.
					_moveTimeStanding = _shotTimeStanding - 1f;
				}
			}
			else if (_reloadTime <= 0f && _currentRounds > 0)
			{
				if (_shotTimeStanding > 0f)
				{
					if (_shotTimeStanding < _moveTimeStanding && IsMove)
					{
						_animator.SetFloat("Speed", 1f);
					}
					_shotTimeStanding -= Time.deltaTime;
					if (_shotTimeStanding <= 0f)
					{
						_moveTimeStanding = 0f;
						StartShot();
					}
				}
				else if (_shootShotRounds > 0)
				{
					// Shots in a burst are spaced by shootDelay; each one spends a round, plays
					// the clip and triggers the gun effect.
					if (Time.time > lastShootTime)
					{
						_currentRounds--;
						_shootShotRounds--;
						lastShootTime = Time.time + shootDelay;
						_carrentAudio.PlayOneShot(ShotClip);
						// The miss offset lies across the line of fire. side is horizontal and
						// perpendicular to the aim, and rotating it about the aim by a whole angle
						// from -180 to 179 degrees gives a random direction. A radius up to
						// SoldierDifficult scales it, so a value of 1 puts the aim point up to one
						// unit from the target.
						Vector3 aimDirection = (_targetTrigger.transform.position - CurrentTransform.position).normalized;
						Vector3 side = Vector3.Cross(aimDirection, Vector3.up);
                        Vector3 missDirection = (Quaternion.AngleAxis(UnityEngine.Random.Range(-180, 180), aimDirection) * side).normalized;
                        float missRadius = UnityEngine.Random.Range(0f, SoldierDifficult);
						// The trace is pointed from its own position at the offset point, so the
						// shot starts at the gun and not at the soldier's root.
						Vector3 shotDirection = (_targetTransform.position + missDirection * missRadius - _bulletTrace.position).normalized;
						_bulletTrace.rotation = Quaternion.FromToRotation(Vector3.forward, shotDirection);
						_gunShot.ChangeState(true);
					}
					if (_shootShotRounds <= 0)
					{
						// With the burst spent, the shot pose ends and the 0.2 second pause
						// starts.
						_animator.SetBool("IsShot", false);
						_shotTimeStandingMiidle = 0.2f;
						UpdateDirection();
					}
				}
				else
				{
					StartShot();
				}
			}
			// While firing, losing line of sight ends the engagement through the Fire setter,
			// which restores movement.
			if (IsDetectByVisual && !DetectPlayerByVisual())
			{
				Fire = false;
			}
		}
	}

	/// <summary>
	/// Line-of-sight test within MaxVisualDistanse of the head. A linecast against layers 25, 29
	/// and 30 must hit the target trigger first; it is tried toward the trigger, then toward the
	/// camera.
	/// </summary>
	private bool DetectPlayerByVisual()
	{
		if (_targetTrigger != null && (HeadTranform.position - _targetTrigger.transform.position).magnitude <= MaxVisualDistanse)
		{
            RaycastHit hit;
			if (Physics.Linecast(HeadTranform.position, _targetTrigger.transform.position, out hit, 1 << 25 | 1 << 29 | 1 << 30) && hit.transform != null && hit.transform == _targetTrigger.transform)
			{
				return true;
			}
			if (Physics.Linecast(HeadTranform.position, _mainCamera.transform.position, out hit, 1 << 25 | 1 << 29 | 1 << 30) && hit.transform != null && hit.transform == _targetTrigger.transform)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// View-cone test: the camera must be in front of the head and inside the _eyesAngleCos cone.
	/// Then a radius-1 sphere cast, or failing that a thin ray, must hit the target trigger first
	/// within MaxVisualDistanse. The headForward expression reduces to the head's normalized
	/// forward axis.
	/// </summary>
	private bool See()
	{
		if (_targetTrigger != null)
		{
			Vector3 toCamera = (_mainCamera.transform.position - HeadTranform.position).normalized;
			Vector3 headForward = (HeadTranform.position + HeadTranform.forward - HeadTranform.position).normalized;
			float dot = Vector3.Dot(toCamera, headForward);
			if (dot > 0f && _eyesAngleCos < dot)
			{
				Ray ray = new Ray(HeadTranform.position, toCamera);
				RaycastHit hitInfo;
				if (Physics.SphereCast(ray, 1f, out hitInfo, MaxVisualDistanse, 33554432) && hitInfo.transform != null && hitInfo.transform == _targetTrigger.transform)
				{
					return true;
				}
				if (Physics.Raycast(ray, out hitInfo, MaxVisualDistanse, 33554432) && hitInfo.transform != null && hitInfo.transform == _targetTrigger.transform)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Switches the soldier into an aware sprint at twice meshMoveSpeed, which is 2.8 units per
	/// second with the default 1.4. OnAnimatorMove then moves it whenever it is not shooting.
	/// </summary>
	internal void RunToVectorStart()
	{
		IsAware = true;
		_animator.SetBool("IsAware", true);
		IsMove = true;
		_animator.SetFloat("Speed", 1f);
		_movespeed = meshMoveSpeed;
		IsRun = true;
		_animator.SetBool("IsSprint", true);
		_movespeed *= 2f;
		IsAware = true;
		_animator.SetBool("IsAware", true);
	}
}
