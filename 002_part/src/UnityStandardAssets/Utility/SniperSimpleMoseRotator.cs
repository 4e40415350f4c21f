using UnityEngine;

namespace UnityStandardAssets.Utility
{
    /// <summary>
    /// Turns the view (this object) from its start rotation, within rotationRange: x is the whole
    /// vertical range, y the whole horizontal one, half of each on either side. The right touch pad
    /// turns it; while nothing turns it, the auto-zero flags bring that axis back to level.
    /// </summary>
    public class SniperSimpleMoseRotator : MonoBehaviour
    {
        public Vector2 rotationRange = new Vector2(70f, 70f);

        /// <summary>
        /// Degrees per pad radius at 1x with the joystick speed setting at its middle.
        /// </summary>
        public float rotationSpeed = 90f;

        public bool autoZeroHorizontalOnMobile = true;
        public bool autoZeroVerticalOnMobile = true;

        private float _speed;
        private Vector2 _angles;
        private bool _isTurned;
        private Quaternion _originalRotation;

        private void Start()
        {
            _originalRotation = transform.localRotation;
            SetRotationSpeed();
        }

        /// <summary>
        /// The view through the scope or the binoculars turns slower by their magnification, so
        /// the picture moves at the same pace; the joystick speed setting (-4..4, 0 for x1)
        /// multiplies it, or divides it when negative.
        /// </summary>
        public void SetRotationSpeed()
        {
            float zoom = 1f;
            if (WeaponState.IsAiming)
            {
                if (GameSettings.HandMode == HandMode.Rifle && WeaponState.Rifle != null)
                {
                    zoom = WeaponState.Rifle.CurrentIncreaseRate;
                }
                else if (GameSettings.HandMode == HandMode.Binocularis && WeaponState.Binocularis != null)
                {
                    zoom = WeaponState.Binocularis.CurrentIncreaseRate;
                }
            }

            float joy = GameSettings.SpeedJoy;
            _speed = rotationSpeed / Mathf.Max(zoom, 1f) * (joy > 0 ? joy : joy < 0 ? -1f / joy : 1f);
        }

        /// <summary>
        /// Turns by the pad's input (x to the right, y up), in pad radii.
        /// </summary>
        public void Turn(Vector2 input)
        {
            _isTurned = true;
            _angles.y = Mathf.Clamp(_angles.y + input.x * _speed, -rotationRange.y * 0.5f, rotationRange.y * 0.5f);
            _angles.x = Mathf.Clamp(_angles.x + input.y * _speed, -rotationRange.x * 0.5f, rotationRange.x * 0.5f);
        }

        private void Update()
        {
            if (!_isTurned)
            {
                float step = rotationSpeed * Time.deltaTime;
                if (autoZeroVerticalOnMobile)
                {
                    _angles.x = Mathf.MoveTowards(_angles.x, 0f, step);
                }
                if (autoZeroHorizontalOnMobile)
                {
                    _angles.y = Mathf.MoveTowards(_angles.y, 0f, step);
                }
            }
            _isTurned = false;
            transform.localRotation = _originalRotation * Quaternion.Euler(-_angles.x, _angles.y, 0f);
        }
    }
}
