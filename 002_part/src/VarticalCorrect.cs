/*
 * Turns a horizontal drag into repeated vertical correction clicks of WeaponState.Rifle. BeginDrag
 * records the press x position and raises the IsVerticalCorrect animator flag. MoveDrag picks a
 * direction and a speed from the finger's offset from that point. Update counts _timeout down, and
 * each time it runs out it makes one click if the count stays within the rifle's limits, then
 * rearms the timer. EndDrag stops the repeats and starts a one-second wait, after which Update
 * lowers the flag.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class VarticalCorrect : MonoBehaviour
{
    private Animator _animator;

    /// <summary>
    /// Seconds left before Update lowers IsVerticalCorrect; zero means nothing is pending.
    /// </summary>
    private float _upWait;

    private float _corWait;

    private AudioClip _clickClip;

    [SerializeField]
    public Text TextField;

    /// <summary>
    /// Press x position from BeginDrag. MoveDrag never updates it, so offsets are measured from
    /// where the drag started.
    /// </summary>
    private float _lastPos;

    [SerializeField]
    private bool _isCamaraDepending;

    [SerializeField]
    public Camera MainCamera;

    public bool IsCamaraDepending
    {
        get
        {
            return _isCamaraDepending;
        }
        set
        {
            _isCamaraDepending = value;
        }
    }

    public void SizeChanged()
    {
    }

    private void Start()
    {
        CreateAnimator();

        _clickClip = Resources.Load<AudioClip>("sounds/svd/click");

        if (GameSettings.IsArcade) {
            gameObject.SetActive(false);
        }
    }

    private void OnDestroy()
    {
    }

    private const float CLICK_PERIOD = 0.8f;

    /// <summary>
    /// Seconds until the next click. Zero or less means the timer is stopped.
    /// </summary>
    private float _timeout;

    /// <summary>
    /// Direction of the next click. It is null after EndDrag or before any nonzero move, and then
    /// an expiry fires no click.
    /// </summary>
    private bool? _isLeftClick;

    private Speed CurrentSpeed = Speed.Speed1x;

    /// <summary>
    /// Offsets above 50 give Speed4x, offsets between 30 and 50 exclusive give Speed2x, and
    /// anything else, including exactly 30 or 50, gives Speed1x.
    /// </summary>
    private void SetSpeed(float fingerRange)
    {
        if (fingerRange > 30 && fingerRange < 50)
        {
            CurrentSpeed = Speed.Speed2x;
            return;
        }
        if (fingerRange > 50)
        {
            CurrentSpeed = Speed.Speed4x;
            return;
        }
        CurrentSpeed = Speed.Speed1x;
    }

    /// <summary>
    /// Periods are 0.8 s, about 0.267 s and 0.1 s, so a finger held far out clicks eight times as
    /// fast as one near the press point.
    /// </summary>
    private void SetSpeedTimeout()
    {
        switch (CurrentSpeed)
        {
            case Speed.Speed1x:
                _timeout = CLICK_PERIOD;
                break;
            case Speed.Speed2x:
                _timeout = CLICK_PERIOD / 3;
                break;
            case Speed.Speed4x:
                _timeout = CLICK_PERIOD / 8;
                break;
        }
    }

    bool _isIntit = false;

    private AudioSource _audio;


    public void BeginDrag(BaseEventData data)
    {
        var pointerData = data as PointerEventData;
        if (_animator == null)
        {
            CreateAnimator();
        }

        if (_animator != null)
        {
            _animator.SetBool("IsVerticalCorrect", true);
        }
        // Cancelling the pending wait keeps the flag raised when a new drag starts within a second
        // of the last one ending.
        _upWait = 0f;
        _lastPos = pointerData.pressPosition.x;
        _timeout = 0;

        CurrentSpeed = Speed.Speed1x;
        _isIntit = true;
    }

    private void CreateAnimator()
    {
        // When several objects qualify, the last one found wins. If none does, _animator stays
        // null and BeginDrag tries again.
        GameObject[] gos = GameObject.FindGameObjectsWithTag("AimControl");
        foreach (GameObject go in gos)
        {
            if (go != null)
            {
                Animator aimController = go.GetComponent<Animator>();
                if (aimController != null && go.name == "Arms")
                {
                    _animator = aimController;
                }
            }
        }
    }

    public void MoveDrag(BaseEventData data)
    {
        var pointerData = data as PointerEventData;

        bool left = false;

        bool right = false;

        if (pointerData != null)
        {
            var calcDelta = (pointerData.position.x - _lastPos);

            SetSpeed(Mathf.Abs(calcDelta));

            // Only the first move after BeginDrag arms the timer. At Speed1x a 0.01 s delay gives
            // an almost immediate click, while faster speeds wait one period. Later moves only
            // change speed and direction, which Update applies when it rearms.
            if (_isIntit)
            {
                _isIntit = false;

                if (CurrentSpeed == Speed.Speed1x)
                {
                    _timeout = 0.01f;
                }
                else
                {
                    SetSpeedTimeout();
                }

            }


            if (calcDelta < 0)
            {
                left = true;
            }
            else if (calcDelta > 0)
            {
                right = true;
            }


            // A rightward move sets _isLeftClick to true, which Update turns into Left and a click
            // of -1. A leftward move gives Rigth and +1. A zero offset keeps the previous
            // direction.
            if (right)
            {
                _isLeftClick = true;
            }
            else if (left)
            {
                _isLeftClick = false;
            }
        }
    }

    public void EndDrag(BaseEventData data)
    {
        _upWait = 1.0f;
        
        _timeout = 0;

        _isLeftClick = null;
    }

    private void Left()
    {
        if (_audio == null)
        {
            _audio = GetComponent<AudioSource>();
        }
        _audio.PlayOneShot(_clickClip);
        _animator.SetFloat("VerticalWheelSpeed", -1.0f);
        WeaponState.Rifle.VerticalClick(-1);
        TextField.text = WeaponState.Rifle.VerticalClickCount.ToString(CultureInfo.InvariantCulture);
    }

    private void Rigth()
    {
        if (_audio == null)
        {
            _audio = GetComponent<AudioSource>();
        }
        _audio.PlayOneShot(_clickClip);
        _animator.SetFloat("VerticalWheelSpeed", 1.0f);
        WeaponState.Rifle.VerticalClick(1);
        TextField.text = WeaponState.Rifle.VerticalClickCount.ToString(CultureInfo.InvariantCulture);
    }

    private void Update()
    {
        if (_timeout > 0)
        {
            _timeout -= Time.deltaTime;

            if (_timeout <= 0)
            {
                
                // This is the count the click would produce; with count 5 and a left click it is
                // 4. It must lie within MinVerticalClick and MaxVerticalClick for the click to
                // happen.
                int currentTempCount = _isLeftClick == true ? WeaponState.Rifle.VerticalClickCount - 1 : WeaponState.Rifle.VerticalClickCount + 1;

                if (_isLeftClick != null && currentTempCount <= WeaponState.Rifle.MaxVerticalClick &&
                    currentTempCount >= WeaponState.Rifle.MinVerticalClick)
                {
                    if (_isLeftClick == true)
                    {
                        Left();
                    }
                    else if(_isLeftClick == false)
                    {
                        Rigth();
                    }
                }
                else
                {
                    // At a limit, or with no direction, the wheel animation is stopped instead of
                    // clicking.
                    _animator.SetFloat("VerticalWheelSpeed", 0.0f);
                }
                // Rearming on every expiry keeps clicks repeating while the finger is held, at the
                // speed current at that moment. Only EndDrag's zero stops it.
                SetSpeedTimeout();
            }
        }


        if (_upWait > 0)
        {
            _upWait -= Time.deltaTime;

            if (_upWait <= 0)
            {
                _animator.SetBool("IsVerticalCorrect", false);
            }
        }
    }
}
