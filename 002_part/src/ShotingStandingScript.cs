/*
 * Drives a soldier that stays in place and fires bursts at a stored point, _currentShotTarget,
 * rather than following the camera. Start sets up the body, gun and audio, draws two random
 * traits, plays the aim clip and calls SendFire(true). Update runs a cycle of a 4.5 s reload every
 * 30 rounds, bursts begun by StartShot, a 0.2 s hold and a pause before the next burst.
 * UpdateShotTargetAfterSniperBoom moves the target to the camera position. When
 * IsReturnFireToBeginTarget is set, Update moves the target back to the starting point after
 * ReturnFireToBeginTargetDelay seconds.
 */
using System;
using UnityEngine;

public class ShotingStandingScript : SoldierShotAnimation
{

    /// <summary>
    /// Subclasses set their own aim clip in their constructors; this one uses StandingAim.
    /// </summary>
    public ShotingStandingScript()
    {
        _aimAnimationName = "StandingAim";
    }

    public float ReturnFireToBeginTargetDelay { get { return _returnFireToBeginTargetDelay; } set { _returnFireToBeginTargetDelay = value; } }
    [SerializeField]
    private float _returnFireToBeginTargetDelay; 
    /// <summary>
    /// Seconds left before the target reverts; it is armed by UpdateShotTargetAfterSniperBoom.
    /// </summary>
    private float _returnFireToBegin;

    public Vector3 CurrentShotTarget
    {
        get {
            return _currentShotTarget;
        }
        set {
            _currentShotTarget = value;
        }
    }

    public bool IsSingleShot { get; set; }
    public bool IsReturnFireToBeginTarget { get; set; }
    protected string _aimAnimationName;

    protected override void Start()
    {
        _mainCamera = Camera.main;
        // Random.Range(0, 2) returns 0 or 1, so each trait is on for about half the soldiers.
        this.IsSingleShot = UnityEngine.Random.Range(0, 2) == 1;
        IsReturnFireToBeginTarget = UnityEngine.Random.Range(0, 2) == 1;
        // The target as set before Start is kept as the one to return to.
        this._biginingShotTarget = this._currentShotTarget;
        // Child bodies other than the one tagged EnemySoldier are made kinematic and weightless,
        // so the animation places them.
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
        // Tries Camera.main again, then the MainCamera tag, when the first lookup gave nothing.
        if (this._mainCamera == null)
        {
            this._mainCamera = Camera.main;
            if (this._mainCamera == null)
            {
                GameObject cameraObject = GameObject.FindGameObjectWithTag("MainCamera");
                if (cameraObject != null)
                {
                    this._mainCamera = cameraObject.GetComponent<Camera>();
                }
            }
        }
        this._targetTransform = this._mainCamera.transform;
        this._currentTransform = base.transform;
        this._carrentAudio = base.GetComponent<AudioSource>();
        base.GetComponent<Animation>().Play(this._aimAnimationName);
        SendFire(true);
    }

    /// <summary>
    /// Turns only about the vertical axis toward the shot target, so the soldier stays upright.
    /// </summary>
    public override void UpdateDirection()
    {
        Vector3 direction = (this._currentShotTarget - this._currentTransform.position).normalized;
        direction = new Vector3(direction.x, 0f, direction.z);
        this._currentTransform.rotation = Quaternion.FromToRotation(Vector3.forward, direction);
    }

    protected override void StartShot()
    {
        // Single-shot soldiers get fireRate 105 and the rest get 40; the base StartShot then
        // begins the burst.
        if(IsSingleShot) {
            this.fireRate = 105f;
        } else {
            this.fireRate = 40f;
        }
        base.StartShot();
    }

    /// <summary>
    /// Retargets fire to where the camera is now. The position is a copied Vector3, so later camera
    /// moves do not change the target. The revert timer starts from ReturnFireToBeginTargetDelay.
    /// </summary>
    public virtual void UpdateShotTargetAfterSniperBoom()
    {
        if (this._mainCamera == null)
        {
            this._mainCamera = Camera.main;
            if (this._mainCamera == null)
            {
                GameObject cameraObject = GameObject.FindGameObjectWithTag("MainCamera");
                if (cameraObject != null)
                {
                    this._mainCamera = cameraObject.GetComponent<Camera>();
                }
            }
        }
        this._currentShotTarget = this._mainCamera.transform.position;
        this._returnFireToBegin = this.ReturnFireToBeginTargetDelay;
    }

    protected override void Update()
    {
        // When IsAutoDestroyAfterKill is set, the object is destroyed once _delayForDestroy runs
        // out. This check comes before the StopAnimation return, so the countdown continues after
        // death.
        if(IsAutoDestroyAfterKill && _delayForDestroy > 0) {
            _delayForDestroy -= Time.deltaTime;
            if(_delayForDestroy <= 0) {
                Destroy(gameObject);
            }
        }
        if(StopAnimation) {
            return;
        }
        if (this.fire)
        {
            // The magazine holds 30; reloading takes 4.5 s and plays the reload clip unless
            // IsHideReload is set.
            if (this._currentRounds <= 0)
            {
                if(!IsHideReload) {
                    base.GetComponent<Animation>().CrossFade("StandingReloadM4");
                }
                this._currentRounds = 30;
                this._reloadTime = 4.5f;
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
                    // 0.2 s after a burst, defenders crouch and wait 3–5 s, while others return to
                    // their aim clip and wait 1–2 s.
                    if (this._shotTimeStandingMiidle > 0f)
                    {
                        this._shotTimeStandingMiidle -= Time.deltaTime;
                        if (this._shotTimeStandingMiidle <= 0f)
                        {
                            if (IsDefenderShot)
                            {
                                base.GetComponent<Animation>().CrossFade("CrouchAim");
                                this._shotTimeStanding = UnityEngine.Random.Range(3f, 5f);
                            }
                            else {
                                base.GetComponent<Animation>().CrossFade(this._aimAnimationName);
                                this._shotTimeStanding = UnityEngine.Random.Range(1f, 2f);
                            }
                            
                        }
                    }
                    else
                    {
                        if (this._reloadTime <= 0f && this._currentRounds > 0)
                        {
                            if (this._shootShotRounds > 0)
                            {
                                // Fires at most one shot per frame, once shootDelay has passed.
                                if (Time.time > this.lastShootTime)
                                {
                                    this._currentRounds--;
                                    this._shootShotRounds--;
                                    this.lastShootTime = Time.time + this.shootDelay;
                                    this._carrentAudio.PlayOneShot(this._shotClip);
                                    // One random value within ±SoldierDifficult is added to every
                                    // axis of the point 0.3 below the target.
                                    var spread = UnityEngine.Random.Range(-this.SoldierDifficult, this.SoldierDifficult);
                                    var target = this._currentShotTarget + (Vector3.down * 0.3f);
                                    Vector3 direction = (new Vector3(target.x + spread, target.y + spread, target.z + spread) - this._bulletTrace.position).normalized;
                                    this._bulletTrace.rotation = Quaternion.FromToRotation(Vector3.forward, direction);
                                    this._gunShot.ChangeState(true);
                                }
                                if (this._shootShotRounds <= 0)
                                {
                                    base.GetComponent<Animation>().CrossFade(this._aimAnimationName);
                                    this._shotTimeStandingMiidle = 0.2f;
                                }
                            }
                            else
                            {
                                // Between bursts the wait counts down; if no wait is set, the next
                                // burst starts at once.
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
        // The revert timer runs only for soldiers with IsReturnFireToBeginTarget, whether or not
        // they are firing; for the rest, the target set by UpdateShotTargetAfterSniperBoom stays.
        if (IsReturnFireToBeginTarget && _returnFireToBegin > 0)
        {
            _returnFireToBegin -= Time.deltaTime;
            if (_returnFireToBegin <= 0)
            {
                _currentShotTarget = _biginingShotTarget;
            }
        }
    }
}
