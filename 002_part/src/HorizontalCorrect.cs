/*
 * Turns a vertical drag on a UI control into repeated horizontal-correction clicks on
 * WeaponState.Rifle. BeginDrag records the press height and shows the wheel animation. MoveDrag
 * picks the click direction and repeat speed from how far the finger now is from that press point.
 * Update fires one click each time the _timeout countdown runs out, then re-arms it. EndDrag stops
 * the countdown, and one second later Update uses _upWait to switch the wheel animation off.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class HorizontalCorrect : MonoBehaviour {
    private Animator _animator;
    private float _upWait;
    private float _corWait;
    private AudioClip _clickClip;
    private float _lastPos;

    [SerializeField]
    private bool _isCamaraDepending = false;
    public bool IsCamaraDepending {
        get { return _isCamaraDepending; }
        set { _isCamaraDepending = value; }
    }

    [SerializeField]
    public Camera MainCamera = null;
    [SerializeField]
    public Text TextField = null;

    private float _timeout;
    private bool? _isTopClick = null;

    private const float CLICK_PERIOD = 0.8f;


    public void SizeChanged() {
    }


    void Start() {
        CreateAnimator();
        _clickClip = Resources.Load<AudioClip>("sounds/svd/click");
        if (GameSettings.IsArcade) {
            gameObject.SetActive(false);
        }
    }

    private Speed CurrentSpeed;

    private void CreateAnimator() {
        // Of all objects tagged AimControl, only the Animator on the one named "Arms" is kept, and
        // the last match found wins. If none match, _animator stays null and BeginDrag tries
        // again.
        GameObject[] arms = GameObject.FindGameObjectsWithTag("AimControl");
        foreach (var arm in arms) {
            if (arm != null) {
                var anim = arm.GetComponent<Animator>();
                if (anim != null && arm.name == "Arms") {
                    _animator = anim;
                }
            }
        }
    }

    void OnDestroy() {

    }

    /// <summary>
    /// The input is the absolute pixel offset from the press point. For example, 40 gives Speed2x,
    /// 70 gives Speed4x and 20 gives Speed1x.
    /// </summary>
    void SetSpeed(float fingerRange) {
        if (fingerRange > 30f && fingerRange < 50f) {
            CurrentSpeed = Speed.Speed2x;
        } else if (fingerRange > 50f) {
            CurrentSpeed = Speed.Speed4x;
        } else {
            CurrentSpeed = Speed.Speed1x;
        }
    }

    /// <summary>
    /// This gives intervals of 0.8 s at Speed1x, about 0.27 s at Speed2x and 0.1 s at Speed4x.
    /// </summary>
    void SetSpeedTimeout() {
        switch (CurrentSpeed) {
            case Speed.Speed1x:
                _timeout = CLICK_PERIOD;
                break;
            case Speed.Speed2x:
                _timeout = CLICK_PERIOD / 3f;
                break;
            case Speed.Speed4x:
                _timeout = CLICK_PERIOD / 8f;
                break;
        }
    }

    bool _isIntit;

    public void BeginDrag(BaseEventData data) {
        PointerEventData ped = data as PointerEventData;

        if (_animator == null) {
            CreateAnimator();
        }

        if (_animator != null) {
            _animator.SetBool("IsHorizontalCorrect", true);
        }

        _upWait = 0.0f;

        if (ped != null) {
            _lastPos = ped.pressPosition.y;
        }

        // With the countdown at zero, no click fires until the first MoveDrag arms it.
        _timeout = 0;
        CurrentSpeed = Speed.Speed1x;
        _isIntit = true;
    }

    public void MoveDrag(BaseEventData data) {
        PointerEventData ped = data as PointerEventData;

        bool corrTop = false;
        bool corrBottom = false;

        if (ped != null) {
            // _lastPos is set only at press, so this is the total offset since the drag began, not
            // the change since the last event.
            float fingerMove = ped.position.y - _lastPos;

            SetSpeed(Mathf.Abs(fingerMove));
            // Only the first move of a drag arms the countdown here. Later moves only change
            // CurrentSpeed, which takes effect when Update re-arms the timer.
            if (_isIntit) {
                _isIntit = false;
                if (CurrentSpeed == Speed.Speed1x) {
                    // первый клик без интервала
                    _timeout = 0.01f;
                } else {
                    SetSpeedTimeout();
                }
            }

            if (fingerMove > 0f) {
                corrTop = true;
            } else if (fingerMove < 0f) {
                corrBottom = true;
            }

            // Moving the finger down makes a top click, which lowers the count, and moving it up
            // raises the count. A zero offset keeps the previous direction.
            if (corrBottom) {
                _isTopClick = true;
            } else if (corrTop) {
                _isTopClick = false;
            }
        }
    }

    public void EndDrag(BaseEventData data) {
        _upWait = 1.0f;
        // Clearing the countdown stops further clicks, and the null direction blocks any click
        // still pending.
        _timeout = 0;
        _isTopClick = null;
    }


    void Update() {
        if (_timeout > 0) {
            _timeout -= Time.deltaTime;
            if (_timeout <= 0) {
                int howClicks;

                // The new count is tested before clicking. With MaxHorizontalClick 5 and a count
                // of 5, an upward drag gives 6, which fails the range test, so the wheel animation
                // just stops.
                if (_isTopClick == true) {
                    howClicks = WeaponState.Rifle.HorizontalClickCount - 1;
                } else {
                    howClicks = WeaponState.Rifle.HorizontalClickCount + 1;
                }

                int maxClick = WeaponState.Rifle.MaxHorizontalClick;
                if (_isTopClick != null && howClicks <= maxClick && howClicks >= -maxClick) {

                    if (_isTopClick == true) {
                        GetComponent<AudioSource>().PlayOneShot(_clickClip);
                        _animator.SetFloat("HorizontalWheelSpeed", 1);
                        WeaponState.Rifle.HorizontalClick(-1);
                        TextField.text = WeaponState.Rifle.HorizontalClickCount.ToString(CultureInfo.InvariantCulture);
                    } else if (_isTopClick == false) {
                        GetComponent<AudioSource>().PlayOneShot(_clickClip);
                        _animator.SetFloat("HorizontalWheelSpeed", -1);
                        WeaponState.Rifle.HorizontalClick(1);
                        TextField.text = WeaponState.Rifle.HorizontalClickCount.ToString(CultureInfo.InvariantCulture);
                    }
                } else {
                    _animator.SetFloat("HorizontalWheelSpeed", 0);
                }
                // Re-arming at the current speed repeats clicks as long as the drag lasts, whether
                // or not this click was allowed.
                SetSpeedTimeout();
            }
        }

        // BeginDrag zeroes _upWait, so a new drag within this second keeps the animation on.
        if (_upWait > 0.0f) {
            _upWait -= Time.deltaTime;
            if (_upWait <= 0.0f) {
                _animator.SetBool("IsHorizontalCorrect", false);
            }
        }
    }
}
