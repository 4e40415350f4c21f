/*
 * Provides a binocular view built on OnAim. It places itself at the screen centre just in front of
 * the main camera and drives a child camera's magnification from WeaponState.Binocularis. It also
 * shows range and speed readouts. SkopeCamera always enables the renderer and child camera instead
 * of toggling them, and UpdateTextState chooses which readouts appear for the current binocular
 * type while aiming.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Object = UnityEngine.Object;
using UnityStandardAssets.Utility;

public class OnAimBinocularis : OnAim
{
    [SerializeField] public Text RangeText;

    [SerializeField] public Text SpeedText;

    private string _range = "~";
    private string _speed = "~";

    /// <summary>
    /// Places the object 0.023 units in front of the main camera at the screen centre. The speed
    /// placeholder is "~" only for the speed detector type and empty otherwise.
    /// </summary>
    public void SizeChanged()
    {
        Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2.0f, Screen.height / 2.0f, 0.023f));
        transform.position = pos;
        _speed = WeaponState.CurrentBinocularisType == BinocularisEnum.x8_SpeedDetector ? "~" : "";
    }

    private void Start()
    {
        // Placement runs first, then both readouts start blank.
        SizeChanged();
        RangeText.text = "";
        SpeedText.text = "";
        _camera.clearFlags = CameraClearFlags.Skybox;
        _camera.renderingPath = RenderingPath.Forward;
        _camera.allowHDR = true;
    }

    public override void SkopeCamera()
    {
        var camera = GetComponentInChildren<Camera>();
        GetComponent<Renderer>().enabled = true;
        camera.enabled = true;

        if (camera)
        {
            // Stored in _camera so that SetMagnification later rescales this same child camera.
            _camera = camera;
            var magnification = WeaponState.Binocularis.CurrentIncreaseRate;
            camera.fieldOfView = HORIZONTAL_DEFAULT_FOVX;
            PerspectiveOffCenter(camera, HORIZONTAL_DEFAULT_FOVX,
                HORIZONTAL_DEFAULT_ZNEAR,
                HORIZONTAL_DEFAULT_ZFAR,
                magnification);
            _camera.clearFlags = CameraClearFlags.Skybox;
            // Depth 50 matches the depth OnAim gives the scope camera while aiming, so this view
            // draws after the main camera.
            _camera.depth = 50;
        }
    }

    public override void SetMagnification()
    {
        if (WeaponState.Binocularis != null && _camera != null)
        {
            var magnification = WeaponState.Binocularis.CurrentIncreaseRate;
            _camera.fieldOfView = HORIZONTAL_DEFAULT_FOVX;
            PerspectiveOffCenter(_camera, HORIZONTAL_DEFAULT_FOVX,
                HORIZONTAL_DEFAULT_ZNEAR,
                HORIZONTAL_DEFAULT_ZFAR,
                magnification);
        }
    }

    private void Update()
    {
    }

    /// <summary>
    /// A range detector shows only the range readout, and a speed detector shows both. Other types,
    /// or not aiming, show none.
    /// </summary>
    public void UpdateTextState()
    {
        RangeText.gameObject.SetActive(false);
        SpeedText.gameObject.SetActive(false);
        if (WeaponState.IsAiming)
        {
            if (WeaponState.CurrentBinocularisType == BinocularisEnum.x8_RangeDetector)
            {
                RangeText.gameObject.SetActive(true);
            }
            else if (WeaponState.CurrentBinocularisType == BinocularisEnum.x8_SpeedDetector)
            {
                RangeText.gameObject.SetActive(true);
                SpeedText.gameObject.SetActive(true);
            }
        }
    }

    public string Range
    {
        get { return _range; }
        // Stores the raw value and writes the localized prefix, the value and the localized suffix
        // into RangeText; Speed does the same with its own strings.
        set
        {
            _range = value;
            RangeText.text = LocalizationManager.Instance.LocalizationCollection.String192 + value +
                             LocalizationManager.Instance.LocalizationCollection.String194;
        }
    }

    public string Speed
    {
        get { return _speed; }
        set
        {
            _speed = value;
            SpeedText.text = LocalizationManager.Instance.LocalizationCollection.String193 + value +
                             LocalizationManager.Instance.LocalizationCollection.String195;
        }
    }
}
