using UnityEngine;
using UnityEngine.EventSystems;
using UnityStandardAssets.Utility;

namespace UnityStandardAssets.CrossPlatformInput
{
    /// <summary>
    /// One of the two on-screen circles. The finger's offset, in pad radii, walks the player
    /// (IsMove, the left pad) or turns the view through SniperMouseRotator (the right pad).
    /// Absolute measures it from the pad's centre, Relative from where the finger went down; both
    /// act like a joystick, so holding the finger still keeps moving or turning. Spring turns the
    /// view by the finger's own motion and stops when it stops.
    /// </summary>
    public class SniperTouchPad : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
    {
        public enum ControlStyle
        {
            Absolute,
            Relative,
            Spring
        }

        public ControlStyle ControlType = ControlStyle.Relative;

        public bool IsMove;

        public SniperSimpleMoseRotator SniperMouseRotator;

        /// <summary>
        /// Pixels of finger travel that make a full stick.
        /// </summary>
        public float Radius = 100f;

        private bool _isPressed;
        private Vector2 _pressPosition;
        private Vector2 _position;
        private Vector2 _lastPosition;
        private SniperFirstPersonCharacter _character;

        public void OnPointerDown(PointerEventData data)
        {
            _isPressed = true;
            _pressPosition = _position = _lastPosition = data.position;
        }

        public void OnDrag(PointerEventData data)
        {
            _position = data.position;
        }

        public void OnPointerUp(PointerEventData data)
        {
            _isPressed = false;
        }

        private void OnDisable()
        {
            _isPressed = false;
        }

        private void Update()
        {
            if (SniperMouseRotator == null)
            {
                return;
            }

            Vector2 value = Vector2.zero;
            if (_isPressed)
            {
                if (ControlType == ControlStyle.Spring && !IsMove)
                {
                    value = (_position - _lastPosition) / Radius;
                }
                else
                {
                    Vector2 origin = ControlType == ControlStyle.Absolute ? (Vector2)transform.position : _pressPosition;
                    value = Vector2.ClampMagnitude((_position - origin) / Radius, 1f);
                }
                _lastPosition = _position;
            }

            if (IsMove)
            {
                if (_character == null)
                {
                    _character = SniperMouseRotator.GetComponentInParent<SniperFirstPersonCharacter>();
                }
                _character.MoveInput = value;
            }
            else if (_isPressed)
            {
                SniperMouseRotator.Turn(ControlType == ControlStyle.Spring ? value : value * Time.deltaTime);
            }
        }
    }
}
