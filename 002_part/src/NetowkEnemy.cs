using UnityEngine;

/// <summary>
/// Логика управления соилдатом
/// </summary>
public class NetowkEnemy : MonoBehaviour
{
    protected float _shotTimeStanding;

    protected float _shotTimeStandingMiidle;

    /// <summary>
    /// Источник звука солдата
    /// </summary>
    protected AudioSource _carrentAudio;

    /// <summary>
    /// Скрипт стрельбы
    /// </summary>
    protected GunShot _gunShot;

    protected float _aimDelay;

    /// <summary>
    /// Находиться ли солдат в движении
    /// </summary>
    bool IsMove;

    /// <summary>
    /// Стреляет ли солдат
    /// </summary>
    bool IsFire;

    /// <summary>
    /// Трансформ солдата
    /// </summary>
    protected Transform _currentTransform;

    /// <summary>
    /// Нужно ли остановить анимацию
    /// </summary>
    public bool StopAnimation { get; set; }

    /// <summary>
    /// Аниматор солдата
    /// </summary>
    private Animator _animator;

    /// <summary>
    /// Задержка для остановки движеия
    /// </summary>
    private float _dealyForStopMove;

    /// <summary>
    /// Задержка для остановки стрельбы
    /// </summary>
    private float _dealyForStopShot;

    private Camera _mainCamera;

    /// <summary>
    /// A shot plays its sound once and starts a 0.05 s timer. Update then clears IsFire, so the
    /// next call with true can fire again.
    /// </summary>
    public void SetFire(bool value, AudioClip shotClip)
    {
        // Repeated calls with the same value do nothing, so the sound is not replayed while IsFire
        // is set.
        if (value == IsFire) return;
        if (value)
        {
            IsFire = true;
            _dealyForStopShot = 0.05f;
            _carrentAudio.PlayOneShot(shotClip);
            _gunShot.ChangeState(true);
            return;
        }
        IsFire = false;
    }

    /// <summary>
    /// Movement lasts 2 s after the last change to true, then Update sets Speed back to 0.
    /// </summary>
    public void Move(bool value)
    {
        // While already moving, a call with true does not extend the 2 s window.
        if (value == IsMove) return;
        if (value)
        {
            IsMove = true;
            _animator.SetFloat("Speed", 1f);
            _dealyForStopMove = 2f;
            return;
        }
        IsMove = false;
        _animator.SetFloat("Speed", 0f);
    }

    /// <summary>
    /// Установить вертикальный поворот оружия
    /// </summary>
    /// <param name="val"></param>
    public void AimVertical(float val)
    {
        _animator.SetFloat("VerAimAngle", val);
    }

    /// <summary>
    /// Установить присед
    /// </summary>
    /// <param name="value"></param>
    public void Croach(bool value)
    {
        if (value)
        {
            _animator.SetBool("IsCroach", true);
            return;
        }
        _animator.SetBool("IsCroach", false);
    }

    /// <summary>
    /// Инициализация
    /// </summary>
    private void Start()
    {
        // Limb bodies are made kinematic so the animator drives them. The body tagged
        // "EnemySoldier" keeps its physics settings.
        foreach (Rigidbody rigid in transform.GetComponentsInChildren<Rigidbody>())
        {
            if (rigid.tag != "EnemySoldier")
            {
                rigid.useGravity = false;
                rigid.isKinematic = true;
            }
        }

        _gunShot = GetComponentInChildren<GunShot>();
        _currentTransform = transform;
        _carrentAudio = GetComponent<AudioSource>();
        _animator = GetComponent<Animator>();
        _mainCamera = Camera.main;
        _animator.SetBool("IsAware", true);
    }

    /// <summary>
    /// Обновление состояния
    /// </summary>
    private void Update()
    {
        if (_dealyForStopMove > 0)
        {
            _dealyForStopMove -= Time.deltaTime;
            if (_dealyForStopMove <= 0)
                Move(false);
        }
        if (_dealyForStopShot > 0)
        {
            _dealyForStopShot -= Time.deltaTime;
            if (_dealyForStopShot <= 0)
                SetFire(false, null);
        }
    }

    /// <summary>
    /// Остановить аниматор и включить физику тела
    /// </summary>
    public void StopAnimator(CollisionDetectorScript.HitInfo hit)
    {
        // Runs only once per soldier, so later hits do nothing.
        if (StopAnimation)
            return;
        Rigidbody[] rigidbodies = transform.GetComponentsInChildren<Rigidbody>();

        // Turns the animated limbs into a falling ragdoll. This reverses what Start did.
        foreach (Rigidbody rigidbody in rigidbodies)
        {
            if (rigidbody.tag != "EnemySoldier")
            {
                rigidbody.useGravity = true;
                rigidbody.isKinematic = false;
            }
        }

        StopAnimation = true;
        // The other player is the enemy sniper whose death a network battle is won by.
        Level.IsEnemySniperKilled = true;
        // Every SniperNetwork in the scene gets KillSniper, not only one linked to this soldier.
        SniperNetwork[] sniperNetworks = FindObjectsOfType<SniperNetwork>();
        foreach (SniperNetwork sniperNetwork in sniperNetworks)
        {
            sniperNetwork.KillSniper();
        }
        // Needs a hit with a transform and a main camera present at Start, otherwise this throws.
        Level.SetDead(_currentTransform, hit.RaycastHit.transform.name, _mainCamera.transform.position);
    }
}
