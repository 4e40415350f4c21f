/*
 * Drives an enemy sniper that runs along a list of run points or toward a final position, then
 * stops and fires bursts at the main camera. Start caches the camera, gun, bullet trace and audio
 * source, picks the first run point, and either opens fire at once or starts a run animation.
 * While the sniper is not firing, Update moves it each frame, re-aims its path every 0.4 s and
 * checks whether the player is close enough to engage. Once Fire is set, Update runs a reload,
 * burst and pause cycle driven by shared timer fields. StopAnimator ends everything by turning the
 * body into a ragdoll.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class SniperRunScript : MonoBehaviour
{
    /// <summary>
    /// Bегущий снайпер стреляет если дистанция до объекта меньше значения _walkDetectFire
    /// </summary>
    #region Field members

    [SerializeField]
    private bool _isPlayerDetected;
    /// <summary>
    /// These are detection ranges compared with the distance to the camera. The crouch value
    /// applies when WeaponState.WalkMode is Crouch, and the walk value (exposed as RunDetectFire)
    /// applies when it is Walk.
    /// </summary>
    [SerializeField]
    private float _croachDetectFire = 200;
    [SerializeField]
    private float _walkDetectFire = 300;
    /// <summary>
    /// Start and UpdateMoveDirection index into this list, so it must hold at least one point
    /// unless RunMode is RunAndFireToTarget.
    /// </summary>
    [SerializeField]
    private List<Vector3> _runPoints = new List<Vector3>();
    [SerializeField]
    private AudioClip _shotClip;
    /// <summary>
    /// Seconds the sniper waits crouched at the last run point in StopAndRerunAfterPause mode
    /// before it starts again from the first point.
    /// </summary>
    [SerializeField]
    private float _runPause;
    /// <summary>
    /// Movement speed in units per second. OnAnimatorMove multiplies it by the frame time and the
    /// unit move direction.
    /// </summary>
    public float meshMoveSpeed = 1;

    /// <summary>
    /// Time.time after which the next shot of a burst may be fired.
    /// </summary>
    float lastShootTime;

    bool _stopRun = false;

    /// <summary>  
    /// Режим испольнения снайпером
    /// </summary>  
    public enum RunType
    {
        /// <summary>
        /// HereAndThere walks the points back and forth. StopAndRerunAfterPause runs to the last
        /// point, pauses, and restarts from the first. RunAndFireToTarget heads for
        /// FinalRunPosition and fires from the start.
        /// </summary>
        HereAndThere = 0,
        StopAndRerunAfterPause = 1,
        RunAndFireToTarget = 2
    }

    private GunShot _gunShot;

    /// <summary>
    /// Child of the gun named bullet_trace; it is turned toward the aim point before each shot.
    /// </summary>
    private Transform _bulletTrace;

    /// <summary>
    /// Цель
    /// </summary>
    private Transform _targetTransform;

    /// <summary>
    /// Объект мешки которой прикреплен этот скрипт
    /// </summary>
    private Transform _currentTransform;

    private AudioSource _carrentAudio;

    /// <summary>
    /// Перерыв пересчета нового напрвления движения
    /// </summary>
    private float _moveUpdateDelay = 0;

    /// <summary>
    /// Seconds between shots, equal to 1 / fireRate; with fireRate 10 that is 0.1 s.
    /// </summary>
    private float shootDelay;

    /// <summary>
    /// Патронов в текущей обойме
    /// </summary>
    private int _shootShotRounds;

    private float fireRate = 10;

    [SerializeField]
    private RunType _runMode;

    /// <summary>
    /// Half-width of the random aim offset added to the target point on each shot.
    /// </summary>
    [SerializeField]
    private float _soldieDifficult;

    /// <summary>
    /// Rounds left in a 30-round magazine; reaching zero sends Update into the reload branch.
    /// </summary>
    private int _currentRounds;

    /// <summary>
    /// Идет атака
    /// </summary>
    private bool _isRunToShotPoint;

    private bool fire;

    [SerializeField]
    private float _moveUpdateMagnitude = 2.0f;

    /// <summary>
    /// Анимация перезагрузки
    /// </summary>
    private bool _isReload;

    [SerializeField]
    private bool _isDirectionToFictionTarget;

    /// <summary>
    /// Reload countdown in seconds, set to 1.5 when the magazine empties; no shot is fired while it
    /// is positive.
    /// </summary>
    private float _reloadTime;

    /// <summary>
    /// Pause between bursts, drawn as 3 to 5 s after each burst ends; when it runs out, StartShot
    /// begins the next burst.
    /// </summary>
    private float _shotTimeStanding;

    /// <summary>
    /// A 0.2 s gap after a burst, during which the sniper switches to an aim or run pose before the
    /// pause starts.
    /// </summary>
    private double _shotTimeStandingMiidle;

    /// <summary>
    /// Standing versus lying posture. It flips every 10 to 14 s while running and decides between
    /// the standing animations and the SniperAim ones.
    /// </summary>
    private bool _isStand = true;

    [SerializeField]
    private bool _isWalkNoRun;

    [SerializeField]
    private bool _isStandingShot;

    [SerializeField]
    private bool _isShotToPlayerPosition;

    [SerializeField]
    private bool _isHide;

    /// <summary>
    /// Whether OnAnimatorMove may move the sniper; the lying aim and fire animations clear it so
    /// the sniper holds still.
    /// </summary>
    private bool _isTranslationCommit = true;

    private float _standLayDelay;

    private Camera _mainCamera;

    /// <summary>
    /// True while the sniper waits at the last run point; running movement is suspended until it
    /// clears.
    /// </summary>
    private bool _isFinishRun;

    /// <summary>
    /// Remaining wait time, reduced by 0.4 on each path update.
    /// </summary>
    private float _currentRunPause;

    #endregion

    #region Properties

    /// <summary>
    /// Set by StopAnimator on death; while it is true, Update returns at once and the Fire setter
    /// starts no burst.
    /// </summary>
    public bool StopAnimation { get; set; }

    public AudioClip ShotClip
    {
        get
        {
            return _shotClip;
        }
        set
        {
            _shotClip = value;
        }
    }

    public float RunDetectFire
    {
        get
        {
            return _walkDetectFire;
        }
        set
        {
            _walkDetectFire = value;
        }
    }

    public float CroachDetectFire
    {
        get
        {
            return _croachDetectFire;
        }
        set
        {
            _croachDetectFire = value;
        }
    }

    public bool IsWalkNoRun
    {
        get
        {
            return _isWalkNoRun;
        }
        set
        {
            _isWalkNoRun = value;
        }
    }

    public bool IsStandingShot
    {
        get
        {
            return _isStandingShot;
        }
        set
        {
            _isStandingShot = value;
        }
    }

    public bool IsShotToPlayerPosition
    {
        get
        {
            return _isShotToPlayerPosition;
        }
        set
        {
            _isShotToPlayerPosition = value;
        }
    }

    public bool IsHide
    {
        get
        {
            return _isHide;
        }
        set
        {
            _isHide = value;

            // Hiding also switches to the crouched aim. Update skips movement and path updates
            // while hidden, and StartShot clears the flag.
            if (value == true)
            {
                GetComponent<Animation>().CrossFade("CrouchAim");
            }
        }
    }

    public float SoldierDifficult
    {
        get
        {
            return _soldieDifficult;
        }
        set
        {
            _soldieDifficult = value;
        }
    }

    public bool IsPlayerDetected
    {
        get
        {
            return _isPlayerDetected;
        }
        set
        {
            _isPlayerDetected = value;
        }
    }

    #endregion

    #region Properties       
    public List<Vector3> RunPoints
    {
        get { return _runPoints; }
        set { _runPoints = value; }
    }

    public Vector3 ShotPoint
    {
        get { return _shotPoint; }
        set { _shotPoint = value; }
    }

    public bool Fire
    {
        get
        {
            return fire;
        }
        set
        {
            fire = value;

            // Setting Fire true starts a burst only in RunAndFireToTarget mode, or in HereAndThere
            // mode once the player is detected. In StopAndRerunAfterPause mode only the flag is
            // set, and Update starts the first burst through its reload and pause branches.
            if (StopAnimation == false & value == true && RunMode == RunType.RunAndFireToTarget)
            {
                StartShot();
                UpdateDirection();
                // Refilling to 30 makes a new engagement begin with a burst rather than a reload.
                _currentRounds = 30;
            }

            else if (StopAnimation == false & value == true && RunMode == RunType.HereAndThere && IsPlayerDetected == true)
            {
                StartShot();
                UpdateDirection();
                _currentRounds = 30;
            }
        }
    }
    #endregion

    #region methods

    void Start()
    {
        _mainCamera = Camera.main;

        // The int Range excludes its maximum, so the first posture flip comes after 10 to 14 s.
        _standLayDelay = UnityEngine.Random.Range(10, 15);

        IsForv = true;

        // IsForv was just set true, so both point-following modes start at RunPoints[0].
        if (RunMode != RunType.RunAndFireToTarget)
        {
            if (RunMode == RunType.StopAndRerunAfterPause)
            {
                _curretRunPoint = RunPoints[0];
            }
            else
            {
                _curretRunPoint = IsForv ? RunPoints[0] : RunPoints[RunPoints.Count - 1];
            }
        }
        else
        {
            _curretRunPoint = FinalRunPosition;
        }

        // Every rigidbody not tagged EnemySoldier is made kinematic and gravity-free so it follows
        // the animation; StopAnimator reverses this to create the ragdoll.
        var rigitbodies = transform.GetComponentsInChildren<Rigidbody>();

        foreach (var item in rigitbodies)
        {
            if (item.tag != "EnemySoldier")
            {
                item.useGravity = false;
                item.isKinematic = true;
            }
        }

        _gunShot = GetComponentInChildren<GunShot>();

        // If several children are named bullet_trace, the last one found is kept.
        for (int i = 0; i < _gunShot.transform.childCount; i++)
        {
            var child = _gunShot.transform.GetChild(i);

            if (child.name == "bullet_trace")
            {
                _bulletTrace = child;
            }
        }

        // These are cached before Fire is set below, because the Fire setter runs StartShot and
        // UpdateDirection, which read these transforms.
        _targetTransform = Camera.main.transform;
        _currentTransform = transform;
        _carrentAudio = GetComponent<AudioSource>();

        if (RunMode == RunType.RunAndFireToTarget)
        {
            Fire = true;
        }
        else
        {
            if (IsWalkNoRun == true)
            {
                GetComponent<Animation>().Play("RelaxedWalk");
            }
            else
            {
                // Range(0, 2) yields 0 or 1, an even choice between Run and RunAim.
                if (UnityEngine.Random.Range(0, 2) == 0)
                {
                    GetComponent<Animation>().Play("Run");
                }
                else
                {
                    GetComponent<Animation>().Play("RunAim");
                }
            }
        }

        // The first path update runs 0.4 s after start; Update counts this delay down only while
        // it is positive.
        _moveUpdateDelay = 0.4f;
    }

    public void StopAnimator(CollisionDetectorScript.HitInfo hit)
    {
        // Later hits on an already dead sniper are ignored, so the kill is recorded only once.
        if (StopAnimation == true)
        {
            return;
        }

        var rigitbodies = transform.GetComponentsInChildren<Rigidbody>();

        foreach (var item in rigitbodies)
        {
            if (item.tag != "EnemySoldier")
            {
                item.useGravity = true;
                item.isKinematic = false;
            }
        }

        StopAnimation = true;
        Level.IsEnemySniperKilled = true;

        Level.SetDead(_currentTransform, hit.RaycastHit.transform.name, _mainCamera.transform.position);
    }

    public bool IsForv { get; set; }

    public bool IsDirectionToFictionTarget
    {
        get
        {
            return _isDirectionToFictionTarget;
        }
        set
        {
            _isDirectionToFictionTarget = value;
        }
    }

    private void UpdateDirection()
    {
        // Turning toward the target happens only after running has stopped; while running,
        // UpdateMoveDirection controls the rotation.
        if (StopRun == false)
        {
            return;
        }

        var position = _targetTransform.position;

        // The default aim is the camera. If the player is detected within the walk-mode range, the
        // aim becomes the camera position or FinalRunPosition, depending on
        // IsShotToPlayerPosition. A fiction target always uses FinalRunPosition.
        if (IsDirectionToFictionTarget == false)
        {
            if (IsPlayerDetected == true)
            {
                var mag_distance = (_targetTransform.position - _currentTransform.position).magnitude;

                if ((mag_distance < RunDetectFire && WeaponState.WalkMode == SniperState.Walk) ||
                    (mag_distance < CroachDetectFire && WeaponState.WalkMode == SniperState.Crouch))
                {
                    if (IsShotToPlayerPosition == true)
                    {
                        position = _mainCamera.transform.position;
                    }
                    else
                    {
                        position = FinalRunPosition;
                    }
                }
            }
        }
        else
        {
            position = FinalRunPosition;
        }

        var direction = (position - _currentTransform.position).normalized;
        // Zeroing y makes the turn a pure yaw; FromToRotation does not need a unit vector.
        direction = new Vector3(direction.x, 0, direction.z);
        _currentTransform.rotation = Quaternion.FromToRotation(Vector3.forward, direction);
    }

    public Vector3 FinalRunPosition
    {
        get { return _finalRunPosition; }
        set { _finalRunPosition = value; }
    }

    /// <summary>
    /// Clearing IsWalkNoRun makes later animation choices pick Run or RunAim instead of
    /// RelaxedWalk.
    /// </summary>
    public void ToRun()
    {
        IsWalkNoRun = false;
        GetComponent<Animation>().CrossFade("Run");
    }

    private void StartShot()
    {
        IsHide = false;
        _isReload = false;
        // With fireRate 10, shots are 0.1 s apart and the first comes 0.1 s after the burst
        // starts.
        shootDelay = 1.0f / fireRate;
        lastShootTime = Time.time + shootDelay;

        // The animation depends on running state and posture. Running and standing uses RunFire
        // and keeps moving, lying uses SniperAimFire2 and stops translation, and stopped and
        // standing uses StandingFire or CrouchFire depending on IsStandingShot.
        if (StopRun == false)
        {
            if (_isStand == true)
            {
                GetComponent<Animation>().CrossFade("RunFire");
                _isTranslationCommit = true;
            }
            else
            {
                GetComponent<Animation>().CrossFade("SniperAimFire2");
                _isTranslationCommit = false;
            }
        }
        else
        {
            if (_isStand == true)
            {
                if (IsStandingShot == true)
                {
                    GetComponent<Animation>().CrossFade("StandingFire");
                }
                else
                {
                    GetComponent<Animation>().CrossFade("CrouchFire");
                }

                _isTranslationCommit = true;
            }
            else
            {
                GetComponent<Animation>().CrossFade("SniperAimFire2");
                _isTranslationCommit = false;
            }
        }

        // A burst is 6, 7 or 8 rounds, since the int Range excludes 9.
        _shootShotRounds = UnityEngine.Random.Range(6, 9);

        UpdateDirection();
    }

    public float MoveUpdateMagnitude
    {
        get { return _moveUpdateMagnitude; }
        set { _moveUpdateMagnitude = value; }
    }

    private void UpdateMoveDirection()
    {
        // The sniper advances to the next run point once it is within MoveUpdateMagnitude of the
        // current one; otherwise it only re-aims at the current point.
        if (RunMode != RunType.RunAndFireToTarget)
        {
            var mov_dir = _curretRunPoint - _currentTransform.position;
            if (mov_dir.magnitude <= MoveUpdateMagnitude)
            {
                // IndexOf returns the first match, so duplicate points resolve to the earliest
                // one.
                var index = RunPoints.IndexOf(_curretRunPoint);
                var isFinishPoint = false;

                // Direction reverses at either end. For example, with three points, reaching index
                // 2 while moving forward flips IsForv, and the step below then picks index 1.
                if (RunMode == RunType.HereAndThere)
                {
                    if (IsForv == true && index == RunPoints.Count - 1)
                    {
                        IsForv = !IsForv;
                    }
                    else if (IsForv == false && index == 0)
                    {
                        IsForv = !IsForv;
                    }
                }

                if (RunMode == RunType.StopAndRerunAfterPause)
                {
                    var mag = (RunPoints[RunPoints.Count - 1] - _currentTransform.position).magnitude;

                    // Within 3 units of the last point the sniper crouches, counts down RunPause by
                    // this update's 0.4 s interval, then teleports back to the first point.
                    if (mag <= 3.0f)
                    {
                        isFinishPoint = true;

                        if (_isFinishRun == false)
                        {
                            // The pause is loaded only on arrival; with RunPause zero the sniper
                            // restarts at once.
                            _currentRunPause = RunPause;
                            GetComponent<Animation>().CrossFade("CrouchAim");
                        }

                        _isFinishRun = true;

                        if (_currentRunPause >= 0)
                        {
                            _currentRunPause -= 0.4f;

                            if (_currentRunPause <= 0)
                            {
                                index = 0;
                                _currentTransform.position = RunPoints[index];
                                // The post-increment reads RunPoints[0] and leaves index at 1;
                                // isFinishPoint is true here, so the step below is skipped.
                                _curretRunPoint = RunPoints[index++];
                                _isFinishRun = false;

                                if (IsWalkNoRun == true)
                                {
                                    GetComponent<Animation>().CrossFade("RelaxedWalk");
                                }
                                else
                                {
                                    if (UnityEngine.Random.Range(0, 2) == 0)
                                    {
                                        GetComponent<Animation>().CrossFade("Run");
                                    }
                                    else
                                    {
                                        GetComponent<Animation>().CrossFade("RunAim");
                                    }
                                }
                            }
                        }
                    }
                }

                // IsForv only flips in HereAndThere mode, so in the other mode the index only
                // grows and is clamped at the last point. An IndexOf result of -1 steps forward to
                // 0.
                if (isFinishPoint == false && (RunMode != RunType.StopAndRerunAfterPause || (RunMode == RunType.StopAndRerunAfterPause && index < RunPoints.Count)))
                {
                    if (IsForv == true)
                    {
                        index = index + 1;
                    }
                    else
                    {
                        index = index - 1;
                    }

                    if (index >= RunPoints.Count)
                    {
                        index = RunPoints.Count - 1;
                    }
                    else if (index < 0)
                    {
                        index = 0;
                    }

                    _curretRunPoint = RunPoints[index];
                }
            }
        }
        else
        {
            _curretRunPoint = FinalRunPosition;
        }

        _movedir = _curretRunPoint - _currentTransform.position;
        // Flattening and then normalizing makes speed depend only on meshMoveSpeed; the vector is
        // zero when the sniper is directly on the point.
        _movedir = new Vector3(_movedir.x, 0, _movedir.z).normalized;
        _currentTransform.rotation = Quaternion.FromToRotation(Vector3.forward, _movedir);
    }

    public float RunPause
    {
        get { return _runPause; }
        set { _runPause = value; }
    }

    /// <summary>  
    /// Режим испольнения снайпером
    /// </summary>  
    public RunType RunMode
    {
        get { return _runMode; }
        set { _runMode = value; }
    }

    public bool StopRun
    {
        get { return _stopRun; }
        set { _stopRun = value; }
    }
    /// <summary>
    /// Метод перемещения снайпера
    /// </summary>
    private void OnAnimatorMove()
    {
        // Nothing moves while reloading or in a lying pose, and the reported speed is then zero.
        if (_isReload == false && _isTranslationCommit == true)
        {
            var position = _currentTransform.position;
            var delta_time = Time.deltaTime;

            _currentTransform.position = position + meshMoveSpeed * delta_time * _movedir;

            // Speed is distance over frame time scaled by 3600 / 1000; moving 1 unit per second,
            // for example, reports 3.6.
            Level.SetSpeed(_currentTransform, (position - _currentTransform.position).magnitude / delta_time / 1000 * 60 * 60);
        }
        else
        {
            Level.SetSpeed(_currentTransform, 0);
        }
    }
    /// <summary>
    /// Апдейт кадра
    /// </summary>
    private void Update()
    {
        if (StopAnimation == true)
        {
            return;
        }

        // Movement and posture flips run only while the sniper is running, not waiting at the
        // finish and not hiding. OnAnimatorMove is called directly from here each frame.
        if (StopRun == false && _isFinishRun == false && _isHide == false)
        {
            OnAnimatorMove();

            if (_standLayDelay > 0)
            {
                _standLayDelay -= Time.deltaTime;

                if (_standLayDelay <= 0)
                {
                    _isStand = !_isStand;
                    _standLayDelay = UnityEngine.Random.Range(10, 15);
                }
            }
        }

        if (Fire == false)
        {
            if (_isHide == false)
            {
                //Обновление мобильной цели
                if (_moveUpdateDelay > 0)
                {
                    _moveUpdateDelay -= Time.deltaTime;

                    if (_moveUpdateDelay <= 0)
                    {
                        _moveUpdateDelay = 0.4f;

                        if (StopRun == false)
                        {
                            UpdateMoveDirection();
                        }
                    }
                }
            }

            if (IsPlayerDetected == true)
            {
                // With the default ranges, a walking player is engaged under 300 units and a
                // crouching one under 200. StopRun is set before Fire so that the setter picks the
                // stopped fire animation and UpdateDirection actually turns toward the target.
                var mag_distance = (_targetTransform.position - _currentTransform.position).magnitude;

                if ((mag_distance < RunDetectFire && WeaponState.WalkMode == SniperState.Walk) || (mag_distance < CroachDetectFire && WeaponState.WalkMode == SniperState.Crouch))
                {
                    StopRun = true;
                    Fire = true;
                }
            }
        }
        else if (Fire == true)
        {
            // Coming within 3 units of FinalRunPosition stops running, even in the middle of a
            // burst.
            if ((FinalRunPosition - _currentTransform.position).magnitude <= 3.0f)
            {
                StopRun = true;
            }

            // When the magazine is empty it is refilled to 30 and a 1.5 s wait starts. The burst
            // and pause are cleared so the next burst begins right after the reload. The reload
            // animation plays only while running and standing.
            if (_currentRounds <= 0)
            {
                if (StopRun == false)
                {
                    if (_isStand == true)
                    {
                        GetComponent<Animation>().CrossFade("StandingReloadM4");
                        _isReload = true;
                    }
                }

                _currentRounds = 30;
                _reloadTime = 1.5f;

                _shotTimeStanding = 0;
                _shootShotRounds = 0;
            }
            else
            {
                if (_reloadTime > 0)
                {
                    _reloadTime -= Time.deltaTime;
                }
                else
                {
                    // When the post-burst gap expires, the sniper returns to a run, aim or crouch
                    // pose, and a 3 to 5 s pause is drawn.
                    if (_shotTimeStandingMiidle > 0)
                    {
                        _shotTimeStandingMiidle -= Time.deltaTime;

                        if (_shotTimeStandingMiidle <= 0)
                        {
                            if (StopRun == false)
                            {
                                _isReload = false;

                                if (IsWalkNoRun == true)
                                {
                                    GetComponent<Animation>().CrossFade("RelaxedWalk");
                                }
                                else
                                {
                                    if (_isStand == true)
                                    {
                                        if (UnityEngine.Random.Range(1, 3) == 1)
                                        {
                                            GetComponent<Animation>().CrossFade("Run");
                                        }
                                        else
                                        {
                                            GetComponent<Animation>().CrossFade("RunAim");
                                        }

                                        _isTranslationCommit = true;
                                    }
                                    else
                                    {
                                        GetComponent<Animation>().CrossFade("SniperAim2");

                                        _isTranslationCommit = false;
                                    }
                                }
                            }
                            else
                            {
                                if (_isStand == true)
                                {
                                    GetComponent<Animation>().CrossFade("CrouchAim");

                                    _isTranslationCommit = true;
                                }
                                else
                                {
                                    GetComponent<Animation>().CrossFade("SniperAim2");

                                    _isTranslationCommit = false;
                                }
                            }

                            _shotTimeStanding = UnityEngine.Random.Range(3.0f, 5.0f);

                            // Returning here lets the new pause start counting on the next frame.
                            return;
                        }
                    }
                    else
                    {
                        if (_reloadTime <= 0 && _currentRounds > 0)
                        {
                            if (_shootShotRounds > 0)
                            {
                                // Shots are rate-limited by lastShootTime, and each shot uses one
                                // round from both the magazine and the burst.
                                if (Time.time > lastShootTime)
                                {
                                    _currentRounds--;
                                    _shootShotRounds--;
                                    lastShootTime = Time.time + shootDelay;
                                    _carrentAudio.PlayOneShot(_shotClip);

                                    #region Выстрел
                                    // The same random offset is added on all three axes, so shots
                                    // scatter along one diagonal. For example, SoldierDifficult 1
                                    // and a draw of 0.4 shift the aim by (0.4, 0.4, 0.4). The aim
                                    // point is 0.3 units below the camera unless a fiction target
                                    // uses ShotPoint.
                                    var delta_spread = UnityEngine.Random.Range(-SoldierDifficult, SoldierDifficult);
                                    var target_point = IsDirectionToFictionTarget == false ? _targetTransform.position + Vector3.down * 0.3f : ShotPoint;
                                    var spread_point = new Vector3(target_point.x + delta_spread, target_point.y + delta_spread, target_point.z + delta_spread);
                                    var direction = (spread_point - _bulletTrace.position).normalized;
                                    _bulletTrace.rotation = Quaternion.FromToRotation(Vector3.forward, direction);
                                    _gunShot.ChangeState(true);
                                    #endregion

                                }

                                // A sniper that keeps running while firing still updates its path
                                // every 0.4 s.
                                if (StopRun == false && _moveUpdateDelay > 0)
                                {
                                    _moveUpdateDelay -= Time.deltaTime;

                                    if (_moveUpdateDelay <= 0)
                                    {
                                        _moveUpdateDelay = 0.4f;
                                        UpdateMoveDirection();
                                    }
                                }

                                // With the burst spent, the sniper switches to an aim pose and
                                // starts the 0.2 s gap handled above.
                                if (_shootShotRounds <= 0)
                                {
                                    if (IsStandingShot == true)
                                    {
                                        if (_isStand == true)
                                        {
                                            GetComponent<Animation>().CrossFade("StandingAim");
                                            _isTranslationCommit = true;
                                        }
                                        else
                                        {
                                            GetComponent<Animation>().CrossFade("SniperAim2");
                                            _isTranslationCommit = false;
                                        }
                                    }
                                    else
                                    {
                                        if (_isStand == true)
                                        {
                                            if (StopRun == false)
                                            {
                                                GetComponent<Animation>().CrossFade("RunAim");
                                            }
                                            else
                                            {
                                                GetComponent<Animation>().CrossFade("CrouchAim");
                                            }

                                            _isTranslationCommit = true;
                                        }
                                        else
                                        {
                                            GetComponent<Animation>().CrossFade("SniperAim2");

                                            _isTranslationCommit = false;
                                        }
                                    }


                                    _shotTimeStandingMiidle = 0.2f;
                                }
                            }
                            else
                            {
                                // With no pause pending, for example after a reload or at the
                                // start of a StopAndRerunAfterPause engagement, the next burst
                                // starts at once.
                                if (_shotTimeStanding > 0)
                                {
                                    _shotTimeStanding -= Time.deltaTime;

                                    if (_shotTimeStanding <= 0)
                                    {
                                        StartShot();
                                    }
                                }
                                else
                                {
                                    StartShot();
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    #endregion
}
