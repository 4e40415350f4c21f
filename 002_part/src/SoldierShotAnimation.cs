using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A soldier that shoots from its place: told to fire, it turns on the player and fires bursts
/// from a 30-round magazine. SniperAnimation and ShotingStandingScript run their own loops on the
/// same state; every kind answers a hit ("StopAnimator") and the end of the battle ("Pause").
/// </summary>
public class SoldierShotAnimation : MonoBehaviour
{
    public bool StopAnimation { get; set; }
    public bool IsPlayerDetected;
    public float WalkDetectFire = 300f;
    public float CroachDetectFire = 200f;
    public float SoldierDifficult;
    public bool IsAutoDestroyAfterKill;
    public bool IsHideReload;
    public bool IsDefenderShot;

    [SerializeField]
    protected AudioClip _shotClip;
    [SerializeField]
    protected Vector3 _currentShotTarget;
    [SerializeField]
    protected List<Vector3> _randomPositions = new List<Vector3>();
    protected Vector3 _biginingShotTarget;

    protected bool fire;
    protected float fireRate = 10f;
    protected float shootDelay;
    protected float lastShootTime;
    protected int _currentRounds;
    protected int _shootShotRounds;
    protected float _reloadTime;
    protected float _shotTimeStanding;
    protected float _shotTimeStandingMiidle;
    protected float _aimDelay;
    protected float _delayForDestroy;
    protected GunShot _gunShot;
    protected Transform _bulletTrace;
    protected Transform _targetTransform;
    protected Transform _currentTransform;
    protected AudioSource _carrentAudio;
    protected Camera _mainCamera;
    private bool _aim;

    public virtual bool Fire
    {
        get { return fire; }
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
        }
    }

    /// <summary>
    /// Aiming turns a soldier that is not firing toward the player; it holds its fire.
    /// </summary>
    public bool Aim
    {
        get { return _aim; }
        set
        {
            _aim = value;
            if (!StopAnimation && !fire && value)
            {
                Vector3 direction = _targetTransform.position - _currentTransform.position;
                _currentTransform.rotation = Quaternion.FromToRotation(Vector3.forward, new Vector3(direction.x, 0f, direction.z));
            }
        }
    }

    protected virtual void Start()
    {
        _mainCamera = Camera.main;
        foreach (Rigidbody rigidbody in transform.GetComponentsInChildren<Rigidbody>())
        {
            if (rigidbody.tag != "EnemySoldier")
            {
                rigidbody.useGravity = false;
                rigidbody.isKinematic = true;
            }
        }
        _gunShot = GetComponentInChildren<GunShot>();
        for (int i = 0; i < _gunShot.transform.childCount; i++)
        {
            Transform child = _gunShot.transform.GetChild(i);
            if (child.name == "bullet_trace")
            {
                _bulletTrace = child;
            }
        }
        _targetTransform = _mainCamera.transform;
        _currentTransform = transform;
        _carrentAudio = GetComponent<AudioSource>();
        GetComponent<Animation>().Play("StandingAim");
    }

    protected virtual void Update()
    {
        if (IsAutoDestroyAfterKill && _delayForDestroy > 0)
        {
            _delayForDestroy -= Time.deltaTime;
            if (_delayForDestroy <= 0)
            {
                Destroy(gameObject);
            }
        }
        if (StopAnimation || !fire)
        {
            return;
        }
        // A 4.5 s reload, then bursts with a 0.2 s settle and a 1 to 2 s pause between them.
        if (_currentRounds <= 0)
        {
            if (!IsHideReload)
            {
                GetComponent<Animation>().CrossFade("StandingReloadM4");
            }
            _currentRounds = 30;
            _reloadTime = 4.5f;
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
            if (_shotTimeStandingMiidle <= 0f)
            {
                GetComponent<Animation>().CrossFade("StandingAim");
                _shotTimeStanding = Random.Range(1f, 2f);
            }
        }
        else if (_shootShotRounds > 0)
        {
            if (Time.time > lastShootTime)
            {
                _currentRounds--;
                _shootShotRounds--;
                lastShootTime = Time.time + shootDelay;
                _carrentAudio.PlayOneShot(_shotClip);
                var spread = Random.Range(-SoldierDifficult, SoldierDifficult);
                var target = _targetTransform.position + (Vector3.down * 0.3f);
                Vector3 direction = (new Vector3(target.x + spread, target.y + spread, target.z + spread) - _bulletTrace.position).normalized;
                _bulletTrace.rotation = Quaternion.FromToRotation(Vector3.forward, direction);
                _gunShot.ChangeState(true);
            }
            if (_shootShotRounds <= 0)
            {
                GetComponent<Animation>().CrossFade("StandingAim");
                _shotTimeStandingMiidle = 0.2f;
            }
        }
        else if (_shotTimeStanding > 0f)
        {
            _shotTimeStanding -= Time.deltaTime;
            if (_shotTimeStanding <= 0f)
            {
                StartShot();
            }
        }
        else
        {
            StartShot();
        }
    }

    protected virtual void StartShot()
    {
        shootDelay = 1f / fireRate;
        lastShootTime = Time.time + shootDelay;
        GetComponent<Animation>().CrossFade("StandingFire");
        // Defender bursts are 6 to 8 shots and other bursts 3 to 5.
        _shootShotRounds = IsDefenderShot ? Random.Range(6, 9) : Random.Range(3, 6);
        UpdateDirection();
    }

    public virtual void UpdateDirection()
    {
        Vector3 direction = (_targetTransform.position - _currentTransform.position).normalized;
        direction = new Vector3(direction.x, 0f, direction.z);
        _currentTransform.rotation = Quaternion.FromToRotation(Vector3.forward, direction);
    }

    /// <summary>
    /// The levels switch fire on and off by the "SendFire" message.
    /// </summary>
    protected virtual void SendFire(bool isFire)
    {
        if (!StopAnimation)
        {
            Fire = isFire;
        }
    }

    /// <summary>
    /// A hit (from CollisionDetectorScript) turns the soldier into a ragdoll and counts it dead,
    /// once.
    /// </summary>
    public virtual void StopAnimator(CollisionDetectorScript.HitInfo hit)
    {
        if (StopAnimation)
        {
            return;
        }
        foreach (Rigidbody rigidbody in transform.GetComponentsInChildren<Rigidbody>())
        {
            if (rigidbody.tag != "EnemySoldier")
            {
                rigidbody.useGravity = true;
                rigidbody.isKinematic = false;
            }
        }
        StopAnimation = true;
        Level.SetDead(_currentTransform, hit.RaycastHit.transform.name, _mainCamera.transform.position);
        _delayForDestroy = 10f;
    }

    /// <summary>
    /// Level.StopSniper ends the battle: the soldier stops where it is.
    /// </summary>
    private void Pause(bool isPause)
    {
        StopAnimation |= isPause;
    }

    /// <summary>
    /// Brings a copy of a killed soldier back to life: its body is driven by the animation again
    /// and it takes up the fight from Start.
    /// </summary>
    public void Resurrection()
    {
        foreach (Rigidbody rigidbody in transform.GetComponentsInChildren<Rigidbody>())
        {
            if (rigidbody.tag != "EnemySoldier")
            {
                rigidbody.useGravity = false;
                rigidbody.isKinematic = true;
            }
        }
        StopAnimation = false;
        if (GetComponent<Rigidbody>() == null)
        {
            Rigidbody body = gameObject.AddComponent<Rigidbody>();
            body.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
            body.mass = 60f;
        }
        if (GetComponent<Collider>() != null)
        {
            GetComponent<Collider>().enabled = true;
        }
        GetComponent<Animation>().enabled = true;
    }
}
