using UnityEngine;
using UnityStandardAssets.Utility;

/// <summary>
/// The player's body: stands at the numbered spawn point and walks where the left touch pad
/// points, along the view's heading, slower when crouched.
/// </summary>
[RequireComponent(typeof(CharacterController))]
public class SniperFirstPersonCharacter : MonoBehaviour
{
    [SerializeField]
    private float _walkSpeed = 2f;

    [SerializeField]
    private float _crouchSpeed = 0.7f;

    private CharacterController _characterController;
    private SniperSimpleMoseRotator _view;

    /// <summary>
    /// False while the sniper crouches.
    /// </summary>
    public bool IsWalkingSniper { get; set; } = true;

    /// <summary>
    /// The left pad's stick: x to the right, y forward, each -1..1.
    /// </summary>
    public Vector2 MoveInput { get; set; }

    /// <summary>
    /// Puts the body at "PlayerSpawn" for 0, else at "PlayerSpawn" followed by the number. With no
    /// such point it stays where the scene put it.
    /// </summary>
    public void SetPosition(int position)
    {
        GameObject spawn = GameObject.Find(position == 0 ? "PlayerSpawn" : "PlayerSpawn" + position);
        if (spawn != null)
        {
            transform.position = spawn.transform.position;
        }
    }

    /// <summary>
    /// Moves the body every frame, with no speed while the pad is at rest, so that it settles on
    /// the ground and stays on it.
    /// </summary>
    private void Update()
    {
        if (_characterController == null)
        {
            _characterController = GetComponent<CharacterController>();
        }

        Vector3 direction = Vector3.zero;
        if (MoveInput != Vector2.zero)
        {
            if (_view == null)
            {
                _view = GetComponentInChildren<SniperSimpleMoseRotator>();
            }
            Vector3 forward = Vector3.ProjectOnPlane(_view.transform.forward, Vector3.up).normalized;
            Vector3 right = Vector3.ProjectOnPlane(_view.transform.right, Vector3.up).normalized;
            direction = Vector3.ClampMagnitude(forward * MoveInput.y + right * MoveInput.x, 1f);
        }
        _characterController.SimpleMove(direction * (IsWalkingSniper ? _walkSpeed : _crouchSpeed));
    }
}
