using UnityEngine;

/// <summary>
/// Переключение режима передвижения снайпера
/// </summary>
public class SniperOnWalk: MonoBehaviour
{
    /// <summary>
    /// Контрэллер перемещения персонажа
    /// </summary>
    [SerializeField]
    private CharacterController _characterController;

    /// <summary>
    /// Контрэллер перемещения персонажа
    /// </summary>
    public CharacterController CharacterController
    {
        get { return _characterController; }
        set { _characterController = value; }
    }

    /// <summary>
    /// Время ожидания перед сменой высоты персонажа
    /// </summary>
    private float _heightChangeWait;
    /// <summary>
    /// Триггер персонажа, размер которого зависит от режима передвижения
    /// </summary>
    [SerializeField]
    public BoxCollider Trigger;

    /// <summary>
    /// Инициализация
    /// </summary>
    void Start()
    {
        // The sniper always starts in the Walk mode. Update later maps that mode to the 1.8
        // height.
        WeaponState.WalkMode = SniperState.Walk;
    }

    /// <summary>
    /// Вызов метода нажатия
    /// </summary>
    public void WalkClick()
    {
        // Each tap restarts the 0.2 s delay, so quick repeated taps resize the body only once, to
        // whatever mode is current when the timer runs out.
        _heightChangeWait = 0.2f;
        switch (WeaponState.WalkMode)
        {
            case SniperState.Walk:
                WeaponState.WalkMode = SniperState.Crouch;
                return;

            case SniperState.Crouch:
                WeaponState.WalkMode = SniperState.Walk;
                return;
        }
    }

    public void SetColor()
    {
    }

    /// <summary>
    /// Обновить состояние
    /// </summary>
    void Update()
    {
        // The height and trigger change happen once, on the frame the delay crosses zero, and not
        // on every frame.
        if (_heightChangeWait > 0)
        {
            _heightChangeWait -= Time.deltaTime;
            if (_heightChangeWait <= 0)
            {
                switch (WeaponState.WalkMode)
                {
                    case SniperState.Walk:
                        // Walk gives the tall 1.8 body with a 1.5 high trigger. Crouch gives 0.8
                        // with a 1.0 high trigger.
                        _characterController.height = 1.8f;
                        Trigger.size = new Vector3(0.5f, 1.5f, 0.5f);
                        break;
                    case SniperState.Crouch:
                        _characterController.height = 0.8f;
                        Trigger.size=new Vector3(0.5f, 1F, 0.5f);
                        break;
                    // Any other mode leaves the controller and trigger as they are.
                    default:
                        return;
                }
            }
        }
    }
}
