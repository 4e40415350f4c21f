/*
 * Drives an enemy sniper that holds the SniperAim pose until the camera comes within its detection
 * range for the player's stance, then fires one round at a time. Setting Fire to true starts a
 * shot with 30 rounds. Update then fires once shootDelay has passed, holds 1.2 s, aims again and
 * waits 5–6 s before StartShot starts the next shot. After those 30 rounds, every shot is followed
 * by a 2.5 s reload of a single round. UpdateShotTargetAfterSniperBoom widens both detection
 * ranges, and StopAnimator marks the level's sniper as killed.
 */
using UnityEngine;

public class SniperAnimation : SoldierShotAnimation {
    [SerializeField]
    private float _walkDetectFireIncrement = 150;
    [SerializeField]
    private float _croacDetectFireIncrement = 50;
    public float WalkDetectFireIncrement { get { return _walkDetectFireIncrement; } set { _walkDetectFireIncrement = value; } }
    public float CroacDetectFireIncrement { get { return _croacDetectFireIncrement; } set { _croacDetectFireIncrement = value; } }

    public bool IsSingleShot { get; set; } // Shot mode

    /// <summary>
    /// Shots per StartShot call; the default of 1 makes every shot its own burst.
    /// </summary>
    protected int ShotRounds = 1; // Default shot rounds

    /// <summary>
    /// Setting true while alive starts a shot at once, refills to 30 rounds and clears _aimDelay.
    /// Setting false while alive returns to the SniperAim clip. After death, neither happens.
    /// </summary>
    public override bool Fire
    {
        set
        {
            fire = value;
            if (!StopAnimation & value)
            {
                StartShot();
                UpdateDirection();
                _currentRounds = 30;
                _aimDelay = 0;
            }
            else {
                if(!StopAnimation) {
                    GetComponent<Animation>().Play("SniperAim");
                }
            }
        }
        get
        {
            return fire;
        }
    }

    protected override void Start()
    {
        _mainCamera = Camera.main;
        this.IsSingleShot = true;
        // fireRate 100 gives a shootDelay of 1/100 = 0.01 s, so a shot comes on the first frame at
        // least 0.01 s after StartShot.
        this.fireRate = 100f;
        foreach (Rigidbody rigidbody in base.transform.GetComponentsInChildren<Rigidbody>())
        {
            if (rigidbody.tag != "EnemySoldier")
            {
                rigidbody.useGravity = false;
                rigidbody.isKinematic = true;
            }
        }
        this._gunShot = base.GetComponentInChildren<GunShot>();
        for (int i = 0; i < this._gunShot.transform.childCount; i++)
        {
            Transform child = this._gunShot.transform.GetChild(i);
            if (child.name == "bullet_trace")
            {
                this._bulletTrace = child;
            }
        }
        this._targetTransform = Camera.main.transform;
        this._currentTransform = base.transform;
        this._carrentAudio = base.GetComponent<AudioSource>();
        base.GetComponent<Animation>().Play("SniperAim");
    }

    protected override void StartShot()
    {
        this.shootDelay = 1f / this.fireRate;
        this.lastShootTime = Time.time + this.shootDelay;
        base.GetComponent<Animation>().CrossFade("SniperAimFire");
        // Each burst is ShotRounds long, which is 1 by default.
        this._shootShotRounds = ShotRounds;
        UpdateDirection();
    }

    protected override void Update()
    {
        if(IsAutoDestroyAfterKill && _delayForDestroy > 0) {
            _delayForDestroy -= Time.deltaTime;
            if(_delayForDestroy <= 0) {
                Destroy(gameObject);
            }
        }
        if(StopAnimation) {
            return;
        }
        if (!this.fire)
        {
            if (IsPlayerDetected)
            {
                float distance = (this._targetTransform.position - this._currentTransform.position).magnitude;
                if ((distance < this.WalkDetectFire && WeaponState.WalkMode == SniperState.Walk) || (distance < this.CroachDetectFire && WeaponState.WalkMode == SniperState.Crouch))
                {
                    this.Fire = true;
                }
            }
        } else if (fire) {
            // Timing trace: during the first 30 rounds, shots come about 6.2–7.2 s apart (1.2 s
            // hold plus a 5–6 s wait). After that, each shot empties the 1-round magazine, and the
            // next frame reloads for 2.5 s before the hold and the wait run, giving about 8.7–9.7
            // s between shots.
            if (this._currentRounds <= 0)
            {
                this._currentRounds = 1;
                this._reloadTime = 2.5f;
                this._shotTimeStanding = 0f;
                this._shootShotRounds = 0;
            }
            else
            {
                if (this._reloadTime > 0f)
                {
                    this._reloadTime -= Time.deltaTime;
                }
                else
                {
                    if (this._shotTimeStandingMiidle > 0f)
                    {
                        this._shotTimeStandingMiidle -= Time.deltaTime;
                        if (this._shotTimeStandingMiidle <= 0f)
                        {
                            base.GetComponent<Animation>().CrossFade("SniperAim");
                            this._shotTimeStanding = UnityEngine.Random.Range(5f, 6f);
                        }
                    }
                    else
                    {
                        if (this._reloadTime <= 0f && this._currentRounds > 0)
                        {
                            if (this._shootShotRounds > 0)
                            {
                                if (Time.time > this.lastShootTime)
                                {
                                    this._currentRounds--;
                                    this._shootShotRounds--;
                                    this.lastShootTime = Time.time + this.shootDelay;
                                    this._carrentAudio.PlayOneShot(this._shotClip);
                                    // One random offset within ±SoldierDifficult is added to every
                                    // axis of the point 0.3 below the camera's current position.
                                    var spread = UnityEngine.Random.Range(-this.SoldierDifficult, this.SoldierDifficult);
                                    var target = this._targetTransform.position + (Vector3.down * 0.3f);
                                    Vector3 direction = (new Vector3(target.x + spread, target.y + spread, target.z + spread) - this._bulletTrace.position).normalized;
                                    this._bulletTrace.rotation = Quaternion.FromToRotation(Vector3.forward, direction);
                                    this._gunShot.ChangeState(true);
                                }
                                // The clip does not change here; SniperAim is played when the 1.2
                                // s hold ends.
                                if (this._shootShotRounds <= 0)
                                {
                                    this._shotTimeStandingMiidle = 1.2f;
                                }
                            }
                            else
                            {
                                // Between shots the wait counts down; if no wait is set, the next
                                // shot starts at once.
                                if (this._shotTimeStanding > 0f)
                                {
                                    this._shotTimeStanding -= Time.deltaTime;
                                    if (this._shotTimeStanding <= 0f)
                                    {
                                        this.StartShot();
                                    }
                                }
                                else
                                {
                                    this.StartShot();
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// An enemy sniper's death is what some levels wait for (Level.IsEnemySniperKilled).
    /// </summary>
    public override void StopAnimator(CollisionDetectorScript.HitInfo hit)
    {
        // The check comes before the base call, so the flag is raised by a hit that arrives while
        // the sniper is still alive.
        if (!StopAnimation)
        {
            Level.IsEnemySniperKilled = true;
        }
        base.StopAnimator(hit);
    }

    public void UpdateShotTargetAfterSniperBoom()
    {
        // With the default increments, each call widens the walk range by 150 and the crouch range
        // by 50, and the increases add up over repeated calls.
        WalkDetectFire += WalkDetectFireIncrement;
        CroachDetectFire += CroacDetectFireIncrement;
    }
}
