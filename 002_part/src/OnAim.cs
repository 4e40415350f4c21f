/*
 * Switches the view between the main camera and a scope camera, and sets the scope's magnification
 * by rewriting that camera's projection matrix. OnOf is the entry point: it flips the shared
 * WeaponState.IsAiming. OnOffMainCamerCullingMask then blanks or restores the main camera,
 * SkopeCamera shows or hides the scope display, reticle and cameras, and OnOfCorrectors updates
 * the correction panels. The scope camera is found by the pCam tag and fetched again whenever the
 * cached one is inactive. IsEnableSkopeButton gates SkopeClick and sets the interactable state of
 * the toggles and button.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using UnityStandardAssets.Utility;
using Object = UnityEngine.Object;

public class OnAim : MonoBehaviour
{
    public Toggle RifleToggle;

    public Toggle BinocleToggle;

    public Toggle MeteoToggle;

    public Button SkopeButton;

    private Terrain _terrain;
    private GameObject _cameraObject;
    protected Camera _camera;
    /// <summary>
    /// Field of view, near and far values passed to every projection rebuild for scope and
    /// binocular cameras.
    /// </summary>
    public const float HORIZONTAL_DEFAULT_FOVX = 60;
    public const float HORIZONTAL_DEFAULT_ZNEAR = 0.1f;
    public const float HORIZONTAL_DEFAULT_ZFAR = 45000;

    /// <summary>
    /// Projection captured once from the camera on the first PerspectiveOffCenter call. Later calls
    /// overwrite only its scale terms, so all other entries keep the first camera's values.
    /// </summary>
    private Matrix4x4 matrix;
    private bool _isInint;
    /// <summary>
    /// First enabled directional light, found once while aiming outside real nature mode and used
    /// as the sun for SunShafts.
    /// </summary>
    private Light _light;
    private Camera _mainCamera;

    /// <summary>
    /// Setting it pushes the value to each assigned toggle and the scope button, skipping any left
    /// null. Reading it returns the last value set, which starts as true.
    /// </summary>
    public bool IsEnableSkopeButton
    {
        set
        {
            _isEnableSkopeButton = value;
            if (RifleToggle != null)
            {
                RifleToggle.interactable = value;
            }

            if (BinocleToggle != null)
            {
                BinocleToggle.interactable = value;
            }

            if (MeteoToggle != null)
            {
                MeteoToggle.interactable = value;
            }

            if (SkopeButton != null)
            {
                SkopeButton.interactable = value;
            }
        }

        get { return _isEnableSkopeButton; }
    }

    private bool _isEnableSkopeButton = true;

    /// <summary>
    /// Shown or hidden together by OnOfCorrectors, which throws if they are unassigned while any
    /// wheel panel exists.
    /// </summary>
    [SerializeField] public GameObject LeftRamkaComponent;
    [SerializeField] public GameObject RigthRamkaComponent;

    /// <summary>
    /// Empty here. OnAimBinocularis declares its own SizeChanged without overriding, so a call
    /// through an OnAim reference runs this empty one.
    /// </summary>
    public void SizeChanged()
    {
    }

    private void Start()
    {
        _mainCamera = Camera.main;
        // Saved here so that leaving aim can restore the main camera's culling mask.
        _oldMask = Camera.main.cullingMask;
        if (_cameraObject == null || !_cameraObject.activeInHierarchy)
        {
            _cameraObject = GameObject.FindGameObjectWithTag("pCam");
        }

        if ((_camera == null || !_camera.isActiveAndEnabled) && _cameraObject != null)
        {
            _camera = _cameraObject.GetComponent<Camera>();
        }

        // With the world camera setting on, both cameras render forward. They clear to the skybox
        // in real nature mode and to depth otherwise.
        if (_camera != null && GameSettings.IsWorldCamera)
        {
            if (GameSettings.IsRealNature)
            {
                _camera.clearFlags = CameraClearFlags.Skybox;
                _camera.renderingPath = RenderingPath.Forward;
                _camera.allowHDR = true;

                _mainCamera.clearFlags = CameraClearFlags.Skybox;
                _mainCamera.renderingPath = RenderingPath.Forward;
            }
            else
            {
                _camera.clearFlags = CameraClearFlags.Depth;
                _camera.renderingPath = RenderingPath.Forward;
                _camera.allowHDR = true;

                _mainCamera.clearFlags = CameraClearFlags.Depth;
                _mainCamera.renderingPath = RenderingPath.Forward;
            }
        }
    }

    public virtual void SkopeCamera()
    {
        if (_terrain == null)
        {
            _terrain = FindObjectOfType<Terrain>();
        }

        if (_terrain)
        {
            // Basemap distance is 2000 while aiming and 200 otherwise, so full-detail terrain
            // extends farther in the magnified view.
            _terrain.basemapDistance = WeaponState.IsAiming ? 2000 : 200;
        }

        var skopeCamera = GameObject.FindGameObjectWithTag("SkopeCamera");
        if (skopeCamera != null)
        {
            var renderer = skopeCamera.GetComponent<Renderer>();
            if (renderer != null)
            {
                // A display with a renderer stays visible whenever IsEnableScopeDisplay is on,
                // even when not aiming. Without a renderer, the child Image follows aiming only.
                renderer.enabled = WeaponState.IsAiming || GameSettings.IsEnableScopeDisplay;
            }
            else
            {
                skopeCamera.GetComponentInChildren<Image>().enabled = WeaponState.IsAiming;
            }
        }

        var sightReticle = GameObject.FindGameObjectWithTag("SightReticle");
        if (sightReticle != null)
        {
            sightReticle.GetComponent<Renderer>().enabled = WeaponState.IsAiming;
        }

        if (_cameraObject == null || !_cameraObject.activeInHierarchy)
        {
            _cameraObject = GameObject.FindGameObjectWithTag("pCam");
        }

        if (_cameraObject != null)
        {
            // Magnification is refreshed before the scope camera is switched on, so the first
            // aimed frame uses the current rate.
            SetMagnification();
            if (_camera == null || !_camera.isActiveAndEnabled)
            {
                _camera = _cameraObject.GetComponent<Camera>();
            }

            if (_camera != null)
            {
                // The scope camera runs while aiming or when the display setting is on; the main
                // camera is off only while aiming.
                _camera.enabled = WeaponState.IsAiming || GameSettings.IsEnableScopeDisplay;
                if (_mainCamera != null)
                {
                    _mainCamera.enabled = !WeaponState.IsAiming;
                }
            }
        }
    }

    /// <summary>
    /// Works only when a rifle and a scope camera are both found, using the rifle's
    /// CurrentIncreaseRate as the magnification.
    /// </summary>
    public virtual void SetMagnification()
    {
        if (_cameraObject == null || !_cameraObject.activeInHierarchy)
        {
            _cameraObject = GameObject.FindGameObjectWithTag("pCam");
        }

        if (_cameraObject != null)
        {
            if (_camera == null || !_camera.isActiveAndEnabled)
            {
                _camera = _cameraObject.GetComponent<Camera>();
            }

            if (WeaponState.Rifle != null && _camera != null)
            {
                var magnification = WeaponState.Rifle.CurrentIncreaseRate;
                _camera.fieldOfView = HORIZONTAL_DEFAULT_FOVX;
                PerspectiveOffCenter(_camera, HORIZONTAL_DEFAULT_FOVX,
                    HORIZONTAL_DEFAULT_ZNEAR,
                    HORIZONTAL_DEFAULT_ZFAR,
                    magnification);
            }
        }
    }

    /// <summary>
    /// Returns the first rotator on the Player layer, otherwise the last one found, or null when
    /// there are none.
    /// </summary>
    private SniperSimpleMoseRotator GetSniperSimpleMoseRotator()
    {
        var sniperSimpleMoseRotators = FindObjectsOfType<SniperSimpleMoseRotator>();
        SniperSimpleMoseRotator result = null;
        foreach (var sniperSimpleMoseRotator in sniperSimpleMoseRotators)
        {
            if ((result = sniperSimpleMoseRotator).gameObject.layer == LayerMask.NameToLayer("Player"))
            {
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// Example with fovx 60, aspect 16:9 and magnification 1: cot is 1.732, fovy is 0.628 radians,
    /// x is 3.08 and y is 5.47. At magnification 4, x is 12.3 and y is 21.9. znear and zfar are not
    /// read; the depth terms come from the captured matrix.
    /// </summary>
    protected void PerspectiveOffCenter(Camera cam, float fovx, float znear, float zfar, float magnification)
    {
        var sniperMoseRotator = GetSniperSimpleMoseRotator();
        if (sniperMoseRotator != null)
        {
            // The rotator, if any, recomputes its rotation speed each time the projection is
            // rebuilt.
            sniperMoseRotator.SetRotationSpeed();
        }

        var aspect = 1.0f / cam.aspect;
        var cot = 1 / Mathf.Tan(fovx * Mathf.Deg2Rad / 2);
        var fovy = 2.0f * Mathf.Atan(aspect / cot);
        var x = magnification / Mathf.Tan(0.5f * fovy);
        var y = x / aspect;
        // Captured only on the first call, so a later call with a different camera still starts
        // from this first matrix.
        if (!_isInint)
        {
            _isInint = true;
            matrix = cam.projectionMatrix;
        }

        var m = matrix;
        m.m00 = x;
        m.m01 = 0;

        m.m10 = 0;
        m.m11 = y;
        matrix = m;
        cam.projectionMatrix = matrix;
    }

    /// <summary>
    /// When entering aim (isOldMask false and IsAiming true), the main camera stops drawing (mask
    /// 0, clear Nothing). The scope camera goes to depth 50 so it renders after the main one.
    /// Otherwise the saved mask comes back and the scope camera returns to depth 0. Both cameras
    /// must already be set, or this throws.
    /// </summary>
    public void OnOffMainCamerCullingMask(bool isOldMask = false)
    {
        if (!isOldMask && WeaponState.IsAiming)
        {
            if (GameSettings.IsWorldCamera && GameSettings.IsRealNature)
            {
                _mainCamera.clearFlags = CameraClearFlags.Nothing;
                _camera.clearFlags = CameraClearFlags.Skybox;
                _camera.depth = 50;
                _mainCamera.cullingMask = 0;
                _camera.renderingPath = RenderingPath.Forward;
                _camera.allowHDR = true;
            }
            else
            {
                _mainCamera.clearFlags = CameraClearFlags.Nothing;
                _camera.clearFlags = CameraClearFlags.Depth;
                _camera.depth = 50;
                _mainCamera.cullingMask = 0;
                _camera.renderingPath = RenderingPath.Forward;
                _camera.allowHDR = true;
            }

            // Runs only outside real nature mode and only until a light is cached. The first
            // enabled directional light becomes the SunShafts source on the scope camera.
            if (!GameSettings.IsRealNature && _light == null)
            {
                var lights = FindObjectsOfType<Light>();
                foreach (Light source in lights)
                {
                    if (source.type == LightType.Directional && source.enabled)
                    {
                        _light = source;
                        var sunShafts = _camera.GetComponent<SunShafts>();
                        if (sunShafts != null)
                        {
                            sunShafts.sunTransform = _light.transform;
                        }

                        break;
                    }
                }
            }
        }
        else
        {
            _mainCamera.cullingMask = _oldMask;
            if (GameSettings.IsWorldCamera && GameSettings.IsRealNature)
            {
                _mainCamera.clearFlags = CameraClearFlags.Skybox;
                _mainCamera.renderingPath = RenderingPath.DeferredShading;
                _camera.depth = 0;
            }
            else
            {
                _mainCamera.renderingPath = RenderingPath.Forward;
                _camera.depth = 0;
                _mainCamera.clearFlags = CameraClearFlags.Depth;
            }
        }
    }

    public virtual void OnOf(bool animationEnable = true, bool scopeButtonEnable = true, bool panelsEnable = true)
    {
        if (WeaponState.IsAiming)
        {
            WeaponState.IsScopeReticleOn = false;
        }

        // IsAiming is flipped before the calls below, so the mask and scope handlers see the new
        // state. The reticle is cleared only when leaving aim.
        WeaponState.IsAiming = !WeaponState.IsAiming;
        OnOffMainCamerCullingMask();
        SkopeCamera();

        if (animationEnable)
        {
            // Every animator on an AimControl-tagged object gets the new IsAiming value.
            var objects = GameObject.FindGameObjectsWithTag("AimControl");
            foreach (var aimControl in objects)
            {
                if (aimControl != null)
                {
                    var animator = aimControl.GetComponent<Animator>();
                    if (animator != null)
                    {
                        if (animationEnable)
                        {
                            animator.SetBool("IsAiming", WeaponState.IsAiming);
                        }
                    }
                }
            }
        }

        if (panelsEnable)
        {
            OnOfCorrectors();
        }
    }

    /// <summary>
    /// Does nothing in arcade mode. Each wheel panel's renderer and camera follow
    /// GameSettings.IsShowCorrect, not the aiming state. The frame objects are set once per panel
    /// found, and are left as they are when no panel exists.
    /// </summary>
    public virtual void OnOfCorrectors(bool isSwitchOff = false)
    {
        if (GameSettings.IsArcade)
        {
            return;
        }

        var items = new List<GameObject>();
        items.AddRange(GameObject.FindGameObjectsWithTag("WheelHorizontalPanel"));
        items.AddRange(GameObject.FindGameObjectsWithTag("WheelVerticalPanel"));

        for (int i = 0; i < items.Count; i++)
        {
            GameObject item = items[i];
            if (item != null)
            {
                bool state = GameSettings.IsShowCorrect;

                if (item.GetComponent<Renderer>() != null)
                {
                    item.GetComponent<Renderer>().enabled = state;
                }

                if (item.GetComponent<Camera>() != null)
                {
                    item.GetComponent<Camera>().enabled = state;
                }

                LeftRamkaComponent.SetActive(state);
                RigthRamkaComponent.SetActive(state);
            }
        }
    }

    /// <summary>
    /// Ignored while the controls are disabled, for example between Reload and ReloadEnd.
    /// </summary>
    public void SkopeClick()
    {
        if (IsEnableSkopeButton)
        {
            OnOf();
        }
    }

    private int _oldMask;

    private void Update()
    {
    }
}
