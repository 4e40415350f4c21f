/*
 * Runs a slow-motion camera that follows and orbits a bullet in flight. The first Change call
 * after initialization starts the sequence: it hides the listed UI objects, other enabled cameras
 * and the reticle, sets Time.timeScale to 0.004, and puts the camera just behind and above
 * TargetLookAt. Later calls only update the segment and direction, and the 25th call ends the
 * sequence. Update moves TargetLookAt along the segment and orbits the camera around it; after
 * ChangeToTarget it instead orbits the hit point at an even lower time scale. Deactive starts a
 * three-second real-time countdown to DeactiveForce, which restores everything and disables this
 * object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using UnityStandardAssets.ImageEffects;

public class BulletCamera : MonoBehaviour {
    public readonly List<Transform> Excluded = new List<Transform>();
    public Transform TargetLookAt;
    
    public const float DistaceDetect = 20f;

    /// <summary>
    /// Orbit rates in degrees per scaled second, before the speedMod and _speedMode multipliers.
    /// The sign of angy can flip at each sequence start and on ChangeToTarget, and it persists
    /// between them.
    /// </summary>
    private float angx = 7f;
    private float angy = 7f;
    private float speedMod = 10f;
    private float distance;
    private Vector3 rotPos;
    private Vector3 offset;
    public bool IsDeactive;
    private bool _isInit = true;
    private Vector3 verticalaxis;
    private float _deactiveDelay;
    private float _changeTimeScaleDelay;
    private Quaternion rotAround = Quaternion.identity;
    private float _rot;
    private BulletSegementPath _curseg;
    private Vector3 _cursegdir;
    private float _yOffset;
    private float _zOffset;
    private Vector3 _curPend;
    private float _speedMode;
    private Camera _camera;
    private Vector3 _beginPos;
    private Vector3 _endPos;
    private float _multipl;
    private float _beginTime;
    private int _counter;
    private bool _isTarget;
    public Material lineMat;
    private Camera _mainCamera;
    private Vector3 _lookPosition;
    private RaycastHit _hit;
    private List<Camera> _cameras = new List<Camera>();
    private List<GameObject> _otheRifleObjs = new List<GameObject>();
    /// <summary>
    /// Objects hidden during the sequence. Start drops any that are inactive at that moment, so
    /// they aren't switched on later.
    /// </summary>
    [SerializeField] private List<GameObject> _forDisabled = new List<GameObject>();
    public bool IsInit
    {
        get => _isInit;
        set => _isInit = value;
    }

    public List<GameObject> ForDisabled => _forDisabled;

    /// <summary>
    /// The object named FireCanvas only has its Canvas toggled and stays active. Every other listed
    /// object is activated or deactivated, along with the cameras and reticle gathered by
    /// UpdateCameraInfo.
    /// </summary>
    private void EnabledDisabled(bool enable) {
        for (int i = 0; i < _forDisabled.Count; i++) {
            GameObject item = _forDisabled[i];
            if (item.name == "FireCanvas") {
                item.GetComponent<Canvas>().enabled = enable;
            } else {
                item.SetActive(enable);
            }
        }

        for (int i = 0; i < _cameras.Count; i++) {
            _cameras[i].enabled = enable;
        }

        for (int i = 0; i < _otheRifleObjs.Count; i++) {
            _otheRifleObjs[i].SetActive(enable);
        }
    }

    /// <summary>
    /// Rebuilds both lists at each sequence start and records only cameras that are enabled right
    /// now, so restoring later re-enables just those.
    /// </summary>
    private void UpdateCameraInfo() {
        _cameras.Clear();
        _otheRifleObjs.Clear();
        List<GameObject> otherWheels = new List<GameObject>();
        otherWheels.AddRange(GameObject.FindGameObjectsWithTag("WheelHorizontalPanel"));
        otherWheels.AddRange(GameObject.FindGameObjectsWithTag("WheelVerticalPanel"));
        GameObject go = GameObject.FindGameObjectWithTag("SkopeCamera");
        // The reticle is taken only if the SkopeCamera-tagged object is named CanvasReticle.
        if (go != null && go.transform.name == "CanvasReticle") {
            _otheRifleObjs.Add(go);
        }

        GameObject aimCamera = GameObject.Find("AimCamera");
        if (aimCamera != null) {
            otherWheels.Add(aimCamera);
        }

        for (int i = 0; i < otherWheels.Count; i++) {
            GameObject item = otherWheels[i];
            if (item != null) {
                Camera cam = item.GetComponent<Camera>();
                if (cam != null && cam.enabled) {
                    _cameras.Add(cam);
                }
            }
        }
        if (_mainCamera.enabled) {
            _cameras.Add(_mainCamera);
        }
    }

    public void Change(BulletSegementPath curseg, Vector3 dir, bool force = false) {
        // Start deactivates this object, so callers must activate it first or pass force.
        if (!force && !gameObject.activeInHierarchy) return;

        _isTarget = false;
        _curseg = curseg;
        _cursegdir = dir;

        if (IsInit) {
            speedMod = 10;
            UpdateCameraInfo();
            _multipl = 0.3f;
            _counter = 0;
            IsDeactive = false;
            EnabledDisabled(false);
            // Horizontal axis perpendicular to the flight direction, used for the pitch orbit in
            // Update; it is zero when dir is vertical.
            _curPend = Vector3.Cross(dir, Vector3.down).normalized;
            _beginTime = Time.time;
            _zOffset = -0.132f;
            _yOffset = 0.0279f;
            offset = new Vector3(0f, _yOffset, _zOffset);
            Time.timeScale = 0.004f;
            // Physics steps shrink with the time scale: 0.02 × 0.004 = 0.00008 seconds.
            Time.fixedDeltaTime = 0.02f * Time.timeScale;
            IsInit = false;

            Vector3 z_Offset = dir.normalized * _zOffset;
            Vector3 y_Offset = Vector3.up * _yOffset;
            _beginPos = TargetLookAt.position;
            _endPos = TargetLookAt.position;
            // With _zOffset negative, the camera starts 0.132 units behind the target along dir
            // and 0.0279 above it.
            transform.position = TargetLookAt.position + z_Offset + y_Offset;
            rotPos = TargetLookAt.position + dir.normalized * 2f;
            // Random.Range with ints returns 0, 1 or 2, so the current sign is kept one time in
            // three and flipped otherwise.
            angy = Random.Range(0, 3) == 1 ? angy : -angy;
            transform.LookAt(TargetLookAt.position);
            IsDeactive = false;
            rotAround = Quaternion.identity;
            _speedMode = 3f;
        }
        _counter++;
        // The first call leaves _counter at 1, so the 25th call ends the sequence. DeactiveForce
        // disables the object, and OnDisable then resets _counter and IsInit.
        if (_counter >= 25) {
            Deactive();
            DeactiveForce();
        }
    }

    public void Enabled() {
        _camera.enabled = true;
    }

    private void Start() {
        _mainCamera = Camera.main;
        _camera = GetComponent<Camera>();

        // Without the real-nature setting, this camera clears only depth and needs a SunShafts
        // component to switch off.
        if (!GameSettings.IsRealNature) {
            _camera.clearFlags = CameraClearFlags.Depth;
            _camera.renderingPath = RenderingPath.Forward;
            GetComponent<SunShafts>().enabled = false;
        }

        // Iterates a copy so that items can be removed from _forDisabled during the loop.
        List <GameObject> gameObjects = new List<GameObject>(_forDisabled);
        for (int i = 0; i < gameObjects.Count; i++) {
            GameObject item = gameObjects[i];
            if(!item.activeInHierarchy) {
                _forDisabled.Remove(item);
            }
        }
        // Leaves the camera inactive after setup until a sequence activates it.
        gameObject.SetActive(false);
    }

    private void OnDisable() {
        // Any disable, including the one in DeactiveForce, restores normal time and re-arms
        // initialization for the next Change.
        Time.timeScale = 1f;
        Time.fixedDeltaTime = 0.02f * Time.timeScale;
        _counter = 0;
        IsInit = true;
    }

    public void ChangeToTarget(RaycastHit hit, BulletSegementPath curseg, Vector3 dir) {
        _hit = hit;
        _curseg = curseg;
        _cursegdir = dir;
        _isTarget = true;
        // Slows time further than Change's 0.004, and Update switches to orbiting the hit point.
        Time.timeScale = 0.001f;
        Time.fixedDeltaTime = 0.02f * Time.timeScale;
        rotPos = hit.point;
        angy = -angy;

        TargetLookAt.position = curseg.Point;
        transform.position = curseg.Point + dir.normalized * -2;

        // Requires hit.rigidbody, which is dereferenced without a check. DontRequireReceiver means
        // objects without a TargetBloodStart handler are ignored.
        hit.rigidbody.transform.SendMessage("TargetBloodStart", new CollisionDetectorScript.HitInfo() {
            Direction = dir,
            RaycastHit = hit,
            Eneregy = (float)_curseg.Energy
        }, SendMessageOptions.DontRequireReceiver);
    }

    public void Deactive() {
        IsDeactive = true;
        // A lower _speedMode slows the yaw orbit during the countdown. The delay is counted in
        // unscaled time, so it lasts three real seconds despite slow motion.
        _speedMode = 2f;
        _deactiveDelay = 3f;
    }

    private void Update() {
        if (Time.timeScale < 1f) {
            if (!_isTarget) {
                Vector3 axis = Vector3.Cross(Vector3.forward, _cursegdir.normalized);
                // Example: for dir along +X the axis is +Y and the dot is 0, giving a 90° turn
                // that points the child's forward along the flight. 57.29578 converts radians to
                // degrees, and the extra spin about dir grows by 23 × Energy degrees per scaled
                // second.
                float angle = Vector3.Dot(Vector3.forward, _cursegdir.normalized);
                rotAround *= Quaternion.AngleAxis(-23f * (float)_curseg.Energy * Time.deltaTime, _cursegdir.normalized);
                TargetLookAt.GetChild(0).transform.localRotation = rotAround * Quaternion.AngleAxis(Mathf.Acos(angle) * 57.29578f, axis.normalized);
                // Time.deltaTime is scaled, so at 0.004 the target covers 0.4% of the distance it
                // would in real time.
                Vector3 speed = (float)_curseg.Speed * Time.deltaTime * _cursegdir.normalized;
                TargetLookAt.position += speed;
                transform.RotateAround(TargetLookAt.position, new Vector3(0f, 1f, 0f), angy * Time.deltaTime * speedMod * _speedMode);
                transform.RotateAround(TargetLookAt.position, _curPend, angx * Time.deltaTime * speedMod);
                // Moving the camera by the same step keeps the orbit centred on the moving target.
                transform.position += speed;

                _lookPosition = TargetLookAt.position + _cursegdir.normalized * _multipl;
                transform.LookAt(_lookPosition);
                // The look-ahead shrinks by 0.0005 per frame from 0.3 and reaches the 0.1 floor
                // after 400 frames. From then on, the yaw orbit speeds up by 0.01 per frame.
                _multipl -= 0.0005f;

                if (_multipl < 0.1f) {
                    _multipl = 0.1f;
                    _speedMode += 0.01f;
                }
            } else {
                transform.RotateAround(rotPos, new Vector3(0f, 1f, 0f), angy * Time.deltaTime * speedMod * _speedMode);
                transform.RotateAround(rotPos, _curPend, angx * Time.deltaTime * speedMod);
                transform.LookAt(rotPos);
            }
            // End point of the trace drawn by DrawConnectingLines; _beginPos is fixed at sequence
            // start.
            _endPos = TargetLookAt.position;
        }

        if (IsDeactive && _deactiveDelay > 0f) {
            _deactiveDelay -= Time.unscaledDeltaTime;
            if (_deactiveDelay <= 0f) {
                _counter = 0;
                IsInit = true;
                TargetLookAt.gameObject.SetActive(false);
                DeactiveForce();
            }
        }
    }

    /// <summary>
    /// Restores hidden objects before clearing the lists. Disabling the object triggers OnDisable,
    /// and isSendMess also sends TargetDestroy to the hit rigidbody when there is one.
    /// </summary>
    internal void DeactiveForce(bool isSendMess = false) {
        EnabledDisabled(true);
        _cameras.Clear();
        _otheRifleObjs.Clear();
        Time.timeScale = 1f;
        Time.fixedDeltaTime = 0.02f * Time.timeScale;
        gameObject.SetActive(false);
        if (isSendMess && _hit.rigidbody != null) {
            _hit.rigidbody.transform.SendMessage("TargetDestroy", new CollisionDetectorScript.HitInfo() {
                Direction = _cursegdir,
                RaycastHit = _hit,
                Eneregy = (float)_curseg.Energy
            }, SendMessageOptions.DontRequireReceiver);
        }
    }

    private void DrawConnectingLines() {
        // Drawn only in target mode, from the sequence's start point to the target's last
        // position.
        if (!_isTarget) return;
        Vector3 positionBefore = _beginPos;
        Vector3 positionAfter = _endPos;

        lineMat.SetPass(0);
        GL.Begin(GL.LINES);
        GL.Color(Color.white);
        GL.Vertex3(positionBefore.x, positionBefore.y, positionBefore.z);
        GL.Vertex3(positionAfter.x, positionAfter.y, positionAfter.z);
        float offset = 0.0001f;
        // Five passes add three lines each, with endpoints nudged 0.0001 to 0.0005 in Y, X and
        // both, so 16 one-pixel GL lines together read as a thicker trace.
        for (int i = 0; i < 5; i++) {
            GL.Vertex3(positionBefore.x, positionBefore.y, positionBefore.z);
            GL.Vertex3(positionAfter.x, positionAfter.y + offset, positionAfter.z);
            GL.Vertex3(positionBefore.x, positionBefore.y, positionBefore.z);
            GL.Vertex3(positionAfter.x + offset, positionAfter.y, positionAfter.z);

            GL.Vertex3(positionBefore.x, positionBefore.y, positionBefore.z);
            GL.Vertex3(positionAfter.x + offset, positionAfter.y + offset, positionAfter.z);
            offset += 0.0001f;
        }
        GL.End();
    }

    /// <summary>
    /// Called after this camera renders; OnDrawGizmos draws the same lines in the editor.
    /// </summary>
    void OnPostRender() {
        DrawConnectingLines();
    }

    void OnDrawGizmos() {
        DrawConnectingLines();
    }
}
