using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class MiniMap : MonoBehaviour {
    public Image OffScreenSprite;
    private const float DELAY_VERIFY = 0.05f;
    private Camera m_MainCamera;

    /// <summary>
    /// Each entry pairs one arrow image with the enemy object it points to.
    /// </summary>
    public List<ArrowInfo> _arrows = new List<ArrowInfo>();
    public Camera RifleCamera {
        get;
        set;
    }
    public Camera BinocleCamera {
        get;
        set;
    }


    /// <summary>
    /// The first placement happens after 0.5 s. After that it repeats every DELAY_VERIFY, 0.05 s,
    /// rather than every frame.
    /// </summary>
    float _delayVerify = 0.5f;

    void Start() {
        m_MainCamera = Camera.main;

        if (GameSettings.IsUseTargetDirectionsCompas == false) {
            gameObject.SetActive(false);
            return;
        }

        Create();
    }

    void Create() {
        // Get our GameObject
        GameObject[] targetObjects = GameObject.FindGameObjectsWithTag("EnemySoldier");

        _arrows.Clear();
        for (int i = 0; i < targetObjects.Length; ++i) {
            // Each arrow is cloned from the template and parented next to it, keeping the local
            // layout. It starts disabled until it is first placed.
            Image arrow = Instantiate(OffScreenSprite, objectPoolPos, Quaternion.identity);
            arrow.gameObject.SetActive(true);
            arrow.transform.SetParent(OffScreenSprite.transform.parent, false);
            arrow.enabled = false;
            _arrows.Add(new ArrowInfo() { Image = arrow, Object = targetObjects[i] });
        }
    }

    void Clear() {
        for (int i = 0; i < _arrows.Count; i++) {
            try {
                Destroy(this._arrows[i].Image.gameObject);
            } catch (System.Exception) {
            }
        }
        _arrows.Clear();
        forDeleted.Clear();
    }

    void Update() {
        if (_delayVerify > 0) {
            _delayVerify -= Time.deltaTime;
            if (_delayVerify <= 0) {
                _delayVerify = DELAY_VERIFY;
                PlaceIndicators();
            }
        }
    }

    List<ArrowInfo> forDeleted = new List<ArrowInfo>();

    void PlaceIndicators() {
        Camera cam = this.m_MainCamera == null ? Camera.main : m_MainCamera;

        // While aiming, the arrows are projected through the binocular camera or the rifle camera,
        // depending on the hand mode.
        if (WeaponState.IsAiming) {
            if (GameSettings.HandMode == HandMode.Binocularis) {
                cam = BinocleCamera;
            } else if (GameSettings.HandMode == HandMode.Rifle) {
                cam = RifleCamera;
            }
        }

        bool isError = false;
        for (int i = 0; i < _arrows.Count; i++) {
            try {
                GameObject targetObject = _arrows[i].Object;
                Image image = _arrows[i].Image;
                // A single destroyed target, or any exception, makes the whole list rebuild from
                // the tagged objects at the end of this pass.
                if (IsDestroyed(targetObject)) {
                    isError = true;
                    break;
                }
                if (targetObject.activeInHierarchy == false) {
                    // Removals are gathered here and applied after the loop, so _arrows is not
                    // changed while it is being indexed.
                    forDeleted.Add(new ArrowInfo() { Image = image, Object = targetObject });
                    continue;
                }

                int instId = targetObject.transform.GetInstanceID();
                TargetInfo targetInfo;
                if (Level.TargetsInfo.TryGetValue(instId, out targetInfo)) {
                    if (targetInfo.IsDead) {
                        forDeleted.Add(new ArrowInfo() { Image = image, Object = targetObject });
                        continue;
                    }
                }
                PlaceOffscreen(i, cam);
            } catch (System.Exception) {
                isError = true;
            }
        }
        if (forDeleted.Count > 0) {
            try {
                for (int i = 0; i < forDeleted.Count; i++) {
                    var info = forDeleted[i];
                    _arrows.RemoveAll(x => x.Object == info.Object);
                    Destroy(info.Image.gameObject);
                }
            } catch (System.Exception) {
                isError = true;
            }
            forDeleted.Clear();
        }

        if (isError) {
            Recreate();
        }
    }

    public bool IsDestroyed(GameObject gameObject) {
        // True only for a destroyed Unity object: Unity's overloaded equality reports it as null
        // while the managed reference still exists.
        return gameObject == null && !ReferenceEquals(gameObject, null);
    }

    void PlaceOffscreen(int i, Camera cam) {
        // Get the object's position in viewport coordinates

        Image image = _arrows[i].Image;
        Vector3 worldPoint = _arrows[i].Object.transform.position;

        Vector3 viewportPoint = cam.WorldToViewportPoint(worldPoint);

        // The behind variable is used to detect whether the position
        // is behind the camera. The position of an object can be 
        // determined to be off the screen if its viewport position is
        // less than 0 or greater than 1 on both the x and y axes. 
        // However, when an object is behind the camera, it's viewport
        // position will be inverted. Thus, an object behind the camera
        // will appear to be on the screen when it is not supposed to 
        // be, and vise versa. Checking to see if the dot product 
        // between the object and the camera is greater than 0 will 
        // tell us whether the object is in front of the camera. 
        // If it is not, then off-screen indicators will be allowed
        // to point behind the player, and on-screen indicators will be
        // prevented from appearing when they should be. See:
        // http://docs.unity3d.com/ScriptReference/Vector3.Dot.html

        float behind = Vector3.Dot(m_MainCamera.transform.forward, (worldPoint - cam.transform.position).normalized);

        // If the object is off the screen, then we need to place its 
        //indicator on screen. We first need to deal with when the 
        // object is behind the camera. If the object is behind the 
        // camera, we need to flip its position across the center of the
        // screen to ensure that it is always facing towards the object
        // off the screen.

        if (behind > 0 && (viewportPoint.x >= 0 && viewportPoint.x <= 1 && viewportPoint.y >= 0 && viewportPoint.y <= 1)) {
            image.enabled = false;
            return;
        } else {
            image.enabled = true;
        }
        // Shifts the point so the screen centre becomes the origin before the angle is taken. For
        // example, a viewport x of 1.2 becomes 0.7.
        viewportPoint.x -= 0.5f;
        viewportPoint.y -= 0.5f;
        viewportPoint.z = 0;

        // Calculates the angle the sprite should be rotated in order
        // to correctly point towards the relative position of the 
        // object that the indicator is for.

        float spriteAngleRadians = Mathf.Atan2(viewportPoint.x, viewportPoint.y);

        // Mirrors the angle for targets behind the camera, whose projected position comes out
        // inverted.
        if (behind < 0) spriteAngleRadians = -spriteAngleRadians;

        image.rectTransform.localEulerAngles = new Vector3(0, 0, -spriteAngleRadians * Mathf.Rad2Deg);

        // Places the viewport point on the edge of the screen in 
        // the correct direction.

        viewportPoint.x = 0.5f * Mathf.Sin(spriteAngleRadians) + 0.5f;
        // Places the arrow on the inscribed circle of radius 0.5 in viewport space. For example,
        // an angle of 90° gives (1, 0.5), the right edge.
        viewportPoint.y = 0.5f * Mathf.Cos(spriteAngleRadians) + 0.5f;
        viewportPoint.z = cam.nearClipPlane + 1.01f;

        // Those calculations above pushed the indicator off-screen
        // in the right direction, and positioned it in the right 
        // rotation, but due to performing them in the viewport, the
        // distance froom the middle of the screen was lost. This is
        // fixed by converting the viewpoint of the indicator back to
        // a world point, which contains a distance from the camera.
        // This world point can then be converted back to a screen point
        // which is correctly placed and rotated off-screen.

        Vector3 offScreenWorldPoint = cam.ViewportToWorldPoint(viewportPoint);


        image.rectTransform.position = cam.WorldToScreenPoint(offScreenWorldPoint);
    }

    public void Recreate() {
        Clear();
        Create();
    }

    public struct ArrowInfo {
        public Image Image;
        public GameObject Object;
    }
}
