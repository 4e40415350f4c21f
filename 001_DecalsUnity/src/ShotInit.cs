/*
 * Handles the fire button in rifle and binocular modes, pools bullets and cartridge cases, and
 * animates shots along precomputed paths. ClickDown and ClickUp call HandlePress and
 * HandleRelease. In single-shot mode, release calls ShotStart; in auto mode, press starts
 * ShotStart and Update re-fires on a timer. ShotStart only drives the animator and timers. Paths
 * later show up in WeaponState.Rifle.LastShoting. Update turns each path into a ShotHistory with a
 * pooled bullet, and LateUpdate moves every bullet by elapsed time. LateUpdate raycasts each newly
 * reached segment, sends TargetDestroy on a hit and drives the slow-motion BulletCamera. In
 * binocular mode, release raycasts the view and reports range and speed through
 * DetectRangeHandler.
 */
using System.Linq;
using System; using System.Collections.Generic; using UnityEngine; using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Image = UnityEngine.UI.Image;

public class ShotInit : MonoBehaviour {
    /// <summary>
    /// These queues are internal so that RifleComonentsFactory can cycle them. They are filled in
    /// Awake and InitBullets.
    /// </summary>
    internal Queue<GameObject> _cartridges = new Queue<GameObject>();
    internal Queue<GameObject> _bullets = new Queue<GameObject>();
    private Animator _animator;
    public float FireRate = 1f;
    private Sprite _textFireOff;
    private Sprite _textFireOn;
    [SerializeField]
    public Image ImageComponent; 
    [SerializeField]
    public GameObject BulletCamera;

    /// <summary>
    /// Receives the formatted range and speed strings when a binocular range check hits something.
    /// </summary>
    public Action<string, string> DetectRangeHandler;

    /// <summary>
    /// Set when the current press has already fired. Update also sets it when the auto-fire
    /// countdown runs out.
    /// </summary>
    private bool _isShot;
    /// <summary>
    /// The Time.time before which a new press is ignored. ShotStart sets it to the current time
    /// plus FireRate.
    /// </summary>
    private float _nextFire;
    /// <summary>
    /// The seconds left until the next automatic shot. A value of 0 stops the countdown.
    /// </summary>
    private float _ammoFireNext;

    private bool _istouch;
    /// <summary>
    /// Set between ClickDown and ClickUp, so repeated downs or an unmatched up are ignored.
    /// </summary>
    private bool _isShotTouch;

    /// <summary>
    /// Hits waiting to be delivered after a delay, used when the bullet camera follows a bullet
    /// into its target.
    /// </summary>
    private readonly List<SendTargetMessage> _sendTargetCollection = new List<SendTargetMessage>();
    /// <summary>
    /// One entry per spawned bullet. Entries are not removed; they are skipped once IsBulletDraw is
    /// false.
    /// </summary>
    private readonly List<ShotHistory> _shoting = new List<ShotHistory>();

	private GameObject _brncrestObj;

    private Camera _mainCamera;

    private void Awake() {
        var cartridge = Resources.Load("Prefabs/Gilza") as GameObject;
        for(var i=0; i<4; i++) {
            var cartridgeCase = Instantiate(cartridge, Vector3.zero, Quaternion.identity);
            // Continuous collision detection keeps fast-moving cases from passing through
            // colliders between physics steps.
            cartridgeCase.GetComponent<Rigidbody>().collisionDetectionMode = CollisionDetectionMode.Continuous;
            cartridgeCase.SetActive(false);
            _cartridges.Enqueue(cartridgeCase);
        }

        _mainCamera = Camera.main;
    }

    private void InitBullets() {
        GameObject bulletGameObject;
        var countBullets = 0;
        if (GameSettings.IsArcade) {
            countBullets = 12;
            bulletGameObject = Resources.Load("Prefabs/ArcadeBullet") as GameObject;
        }
        else {
            var currentRifleType = WeaponState.CurrentRifleType;
            // The Training1 scene always uses SVD. SVD has no case of its own below, so it takes
            // the default: 8 rounds with 7.62 prefabs.
            if (SceneManager.GetActiveScene().name == "Training1") {
                currentRifleType = RiflesEnum.SVD;
            }
            switch (currentRifleType) {
                case RiflesEnum.SV98:
                case RiflesEnum.ORSIS300:
                case RiflesEnum.ORSIS308: {
                    countBullets = 4;
                    bulletGameObject = Level.IsUseTracerBullets
                        ? Resources.Load("Prefabs/7.62Bullet") as GameObject
                        : Resources.Load("Prefabs/7.62NoTrail") as GameObject;
                }
                    break;
                case RiflesEnum.VSS:
                case RiflesEnum.VSK94: {
                    countBullets = 10;
                    bulletGameObject = Level.IsUseTracerBullets
                        ? Resources.Load("Prefabs/9Bullet") as GameObject
                        : Resources.Load("Prefabs/9NoTrail") as GameObject;
                }
                    break;
                case RiflesEnum.VSSK: {
                    countBullets = 4;
                    bulletGameObject = Level.IsUseTracerBullets
                        ? Resources.Load("Prefabs/12.7Bullet") as GameObject
                        : Resources.Load("Prefabs/12.7NoTrail") as GameObject;
                }
                    break;
                case RiflesEnum.SV98338:
                case RiflesEnum.AWM:
                case RiflesEnum.ORSIS338: {
                    countBullets = 4;
                    bulletGameObject = Level.IsUseTracerBullets
                        ? Resources.Load("Prefabs/9Bullet") as GameObject
                        : Resources.Load("Prefabs/9NoTrail") as GameObject;
                }
                    break;
                default: {
                    countBullets = 8;
                    bulletGameObject = Level.IsUseTracerBullets
                        ? Resources.Load("Prefabs/7.62Bullet") as GameObject
                        : Resources.Load("Prefabs/7.62NoTrail") as GameObject;
                }
                    break;
            }
        }

        if (bulletGameObject != null) {
            // Network games pool twice as many bullets; for example, 4 becomes 8.
            if (GameSettings.IsNetwork) {
                countBullets *= 2;
            }

            for(var i=0; i<countBullets; i++) {
                var item = Instantiate(bulletGameObject, Vector3.zero, Quaternion.identity);
                item.SetActive(false);
                _bullets.Enqueue(item);
            }
        }
    }

    private void Start() {
        InitBullets();

        _textFireOff = Resources.Load<Sprite>("Buttons/FireOff");
        _textFireOn = Resources.Load<Sprite>("Buttons/FireOn");

		_brncrestObj = GameObject.Find("BenchrestTerrain");
    }


    public void ClickDown() {
        // Guards against a second press before a release.
        if(_isShotTouch) return;
        _isShotTouch = true;
        HandlePress();
    }

    public void ClickUp() {
        if(!_isShotTouch) return;
        _isShotTouch = false;
        HandleRelease();

        // The fire sprite is reset even when HandleRelease fired nothing.
        ImageComponent.sprite = _textFireOff;
    }


    private void HandlePress() {
        if (WeaponState.RifleState != RifleState.Shot) return;
        if (GameSettings.HandMode == HandMode.Rifle) {
            // This enforces the cooldown set by the last ShotStart.
            if (Time.time <= _nextFire) return;
            ImageComponent.sprite = _textFireOn;
            // Clearing this lets the coming release fire once.
            _isShot = false;
            if (!WeaponState.Rifle.IsEnableAutoShooting) {
                // Rifle.FireRate is divided by 1000 and later added to Time.time in seconds, so a
                // value of 1500 gives a 1.5 s gap.
                FireRate = WeaponState.Rifle.FireRate / 1000f;
                // Resets the IsShot flag or starts a reload before the release fires.
                VerifyShotInfoAndRestoreIfNeedFroAuto();
                WeaponState.BeginShoting = true;
                return;
            }
            if (WeaponState.RifleState == RifleState.Shot) {
                // Auto mode fires at once on press. BeginShoting stays true until release, which
                // keeps Update re-firing.
                FireRate = WeaponState.Rifle.AutoFireRate / 1000f;
                VerifyShotInfoAndRestoreIfNeedFroAuto();
                WeaponState.ShortShot = false;
                WeaponState.BeginShoting = true;
                ShotStart();
            }
        }
        else if (GameSettings.HandMode == HandMode.Binocularis) {
            WeaponState.BeginFindRange = true;
            ImageComponent.sprite = _textFireOn;
        }
    }

    private void HandleRelease() {
        if (GameSettings.HandMode == HandMode.Rifle) {
            // In single-shot mode the shot happens on release. It needs an unfired press, the Shot
            // state and no shot animation still running.
            if (!WeaponState.Rifle.IsEnableAutoShooting) {
                var animator = GetAnimator();
                if (!_isShot && WeaponState.RifleState == RifleState.Shot && !animator.GetBool("IsShot")) {
                    WeaponState.ShortShot = false;
                    ShotStart();
                    _isShot = true;
                }
            }
            else {
                // Zeroing the countdown and the BeginShoting reset at the end of this method stop
                // automatic fire.
                _ammoFireNext = 0;
                VerifyShotInfoAndRestoreIfNeedFroAuto();
            }
        }
        else if (GameSettings.HandMode == HandMode.Binocularis) {
            // The range ray goes straight out of the main camera for up to 4000 units.
            Vector3 direction = _mainCamera.transform.forward;
            direction.Normalize();
            Vector3 origin = _mainCamera.transform.position;

            RaycastHit hitInfo;
            if (Physics.Raycast(origin, direction, out hitInfo, 4000f, 1660944384)) {
                if (hitInfo.transform != null) {
                    string rangeText = "~";
                    // The distance is measured to the pivot of the hit rigidbody's, collider's or
                    // transform's object, not to the hit point. For example, 123.456 is shown as
                    // "123.5".
                    if (hitInfo.rigidbody != null) {
                        rangeText = (hitInfo.rigidbody.transform.position - origin).magnitude.ToString("0.0");
                    }
                    else if (hitInfo.collider != null) {
                        rangeText = (hitInfo.collider.transform.position - origin).magnitude.ToString("0.0");
                    }
                    else {
                        rangeText = (hitInfo.transform.position - origin).magnitude.ToString("0.0");
                    }

                    // The speed detector shows "0" when no speed is known. The other binocular
                    // types show an empty speed.
                    string speedText = WeaponState.CurrentBinocularisType ==
                                       BinocularisEnum.x8_SpeedDetector
                        ? "0"
                        : "";

                    Debug.Log(hitInfo.transform);
                    if (WeaponState.CurrentBinocularisType == BinocularisEnum.x8_SpeedDetector) {
                        if (hitInfo.transform != null && hitInfo.transform.root != null) {
                            // Speed data is keyed by the instance ID of the hit object's root.
                            var targetGlobalId = hitInfo.transform.root.GetInstanceID();

                            TargetOtherInfo targetOtherInfo;
                            if (Level.TargetsOtherInfo.TryGetValue(targetGlobalId, out targetOtherInfo)) {
                                speedText = targetOtherInfo.Speed.ToString("0.0");
                            }
                        }
                    }

                        
                    if (DetectRangeHandler != null) {
                        DetectRangeHandler(rangeText, speedText);
                    }
                }
            }
        }
        // Both flags are cleared on every release, whichever mode was active.
        WeaponState.BeginFindRange = false;
        WeaponState.BeginShoting = false;
    }

    /// <summary>
    /// Finds the animator lazily among AimControl-tagged objects, keeping the one on an object
    /// named "Arms". If none is found, the field stays null and the search runs again on the next
    /// call.
    /// </summary>
    private Animator GetAnimator() {
        if (_animator == null) {
            var aimingObj = GameObject.FindGameObjectsWithTag("AimControl");
            foreach(var item in aimingObj) {
                if (item != null) {
                    var shot = item.GetComponentInChildren<GunShot>();
                    if (shot != null) {
                        // Each GunShot found overwrites the previous one, so the last object
                        // searched wins.
                        WeaponState.GunParticals = shot;
                    }
                    var armaturaAnimator = item.GetComponent<Animator>();
                    if (armaturaAnimator != null && item.name == "Arms") {
                        _animator = armaturaAnimator;
                    }
                }
            }
        }
        return _animator;
    }

	void OnDestroy() {
	}

    private void ShotStart() {
        var ammo = new AmmoInfo {Key = 0, Bullets = new Stack<IBullet>()};
        // Takes the first ammo entry that still has rounds. Key 0 serves as the "no ammo" marker.
        foreach (var pair in WeaponState.Ammunition.Ammo) {
            if (pair.Value.Count <= 0) continue;
            ammo = new AmmoInfo {Key = pair.Key, Bullets = pair.Value};
            break;
        }
        // With no rounds left, nothing happens: no animation and no cooldown.
        if (ammo.Key == 0 || ammo.Bullets == null || ammo.Bullets.Count <= 0) return;

        if (WeaponState.RifleState == RifleState.Shot) {
            GetAnimator().SetBool("IsShot", true);
			// Sets the cooldown that HandlePress checks.
			_nextFire = Time.time + FireRate;

			// In auto mode with the trigger still held, the next shot is scheduled FireRate
			// seconds ahead for Update to pick up. Otherwise the shot flag is cleared right away.
			if (WeaponState.Rifle.IsEnableAutoShooting) {
			    if (WeaponState.BeginShoting) {
			        _ammoFireNext = FireRate;
			    }
			    else {
			        GetAnimator().SetBool("IsShot", false);
			        WeaponState.BeginShoting = false;
			    }
			}
        }
    }

    /// <summary>
    /// Prepares the animator before a shot. An empty magazine starts the reload animation once and
    /// stops shooting. Otherwise IsShot is cleared so that the checks on !GetBool("IsShot") can
    /// pass for the next shot.
    /// </summary>
    private void VerifyShotInfoAndRestoreIfNeedFroAuto() {
        var animator = GetAnimator();
        if (WeaponState.RifleState == RifleState.ForReload && !animator.GetBool("IsReload")) {
            animator.SetBool("IsReload", true);
            WeaponState.BeginShoting = false;
        }
        else
        {
            if (WeaponState.RifleState == RifleState.Shot || animator.GetBool("IsShot")) {
                animator.SetBool("IsShot", false);
            }
        }
    }

    private void Update() {
        // Counts down the auto-fire delay. When it runs out, _isShot marks the next shot as due.
        if (_ammoFireNext > 0 && WeaponState.Rifle.IsEnableAutoShooting) {
            _ammoFireNext -= Time.deltaTime;
            if (_ammoFireNext <= 0) {
                _isShot = true;
            }
        }

        // The automatic re-fire only happens while the trigger is held, the rifle is ready and the
        // previous shot animation has ended.
        if (_isShot && WeaponState.Rifle.IsEnableAutoShooting && WeaponState.BeginShoting && WeaponState.RifleState == RifleState.Shot && !GetAnimator().GetBool("IsShot")) {
            _isShot = false;
            ShotStart();
        }

        if (WeaponState.Rifle != null && WeaponState.Rifle.LastShoting.Count > 0) {
            for (var shotIndex = 0; shotIndex < WeaponState.Rifle.LastShoting.Count; shotIndex++) {
                var shotingPath = WeaponState.Rifle.LastShoting[shotIndex];
                // Paths with fewer than two points cannot give a direction. They are dropped by
                // the Clear below.
                if (shotingPath.Length >= 2) {
                    var bulletDirection = (shotingPath[1].Point - shotingPath[0].Point);
                    bulletDirection.Normalize();

                    var bullet = RifleComonentsFactory.GetSteelBullet(this, shotingPath[0].IsAudio);
                    bullet.transform.position = shotingPath[0].Point;
                    var axis = Vector3.Cross(Vector3.forward, bulletDirection);
                    var angle = Vector3.Dot(Vector3.forward, bulletDirection);
                    // Turns the bullet model, its first child, from world forward to the direction
                    // of the first segment.
                    bullet.transform.GetChild(0).localRotation = Quaternion.AngleAxis(Mathf.Acos(angle) * Mathf.Rad2Deg, axis);
                    // Marking the first segment as verified makes it the starting point for the
                    // segment raycasts in LateUpdate.
                    shotingPath[0].IsVerifyTarget = true;
                    // The new list copies the array's references, so segment flags set later are
                    // seen through both the list and the array.
                    _shoting.Add(new ShotHistory {
                        ShotPath = new List<BulletSegementPath>(shotingPath),
                        ShotTimeBegin = Time.time,
                        CurrentBulletPoistion = shotingPath[0].Point,
                        CurrentBulletDirection = bulletDirection,
                        CurrentBulletSegement = shotingPath[0],
                        PhysicObject = bullet,
                        IsBulletDraw = true,
                    });
                }
            }
            // Clearing the shared list makes sure each path spawns only one bullet.
            WeaponState.Rifle.LastShoting.Clear();
        }
    }

    /// <summary>
    /// A hit held back for Delay seconds of unscaled time before TargetDestroy is sent.
    /// </summary>
    private class SendTargetMessage {
        public RaycastHit Hit { get; set; }
        public Vector3 Direction { get; set; }
        public float Energy { get; internal set; }
        public float Delay { get; internal set; }
    }

    /// <summary>
    /// Tracks one bullet in flight: its path, its start time, the last position and direction
    /// applied to its object, and its slow-motion camera state.
    /// </summary>
    public class ShotHistory {
        public List<BulletSegementPath> ShotPath { get; set; }
        public float ShotTimeBegin { get; set; }
        public Vector3 CurrentBulletPoistion { get; set; }
        public Vector3 CurrentBulletDirection { get; set; }
        public BulletSegementPath CurrentBulletSegement { get; set; }
        public GameObject PhysicObject { get; set; }
        public bool IsBulletDraw { get; set; }

        /// <summary>
        /// IsSlowMove means the bullet camera is following this bullet. IsSlowMoveDestroy means
        /// slow motion has ended or will not start for it.
        /// </summary>
        public bool IsSlowMove { get; internal set; }
        public bool IsSlowMoveDestroy { get; internal set; }
        public Transform TargetSlowMove { get; internal set; }
        public BulletSegementPath SlowMoveBeginSegment { get; internal set; }
    }

    private void LateUpdate() {
        // Works over a copy so that entries can be removed from the list inside the loop.
        var removeCollection = _sendTargetCollection.ToArray();
        foreach(var item in removeCollection) {
            if(item != null && item.Delay > 0
            ) {
                // Unscaled time keeps the delay counting regardless of Time.timeScale.
                item.Delay -= Time.unscaledDeltaTime;
                // After about 3.4 s the queued hit is delivered, without blood, and the entry is
                // dropped.
                if(item.Delay < 0) {
                    var hit = item.Hit;
                    hit.rigidbody.transform.SendMessage("TargetDestroy", new CollisionDetectorScript.HitInfo {
                        Direction = item.Direction,
                        RaycastHit = item.Hit,
                        Eneregy = item.Energy,
                        IsHideBlood = true
                    }, SendMessageOptions.DontRequireReceiver);

                    _sendTargetCollection.Remove(item);
                }
            }
        }

        for(var shotIndex = 0; shotIndex < _shoting.Count; shotIndex++) {
            var item = _shoting[shotIndex];
            // Bullets already finished have a null PhysicObject and IsBulletDraw false, so they
            // are skipped.
            if(item.ShotTimeBegin > 0 && item.PhysicObject != null && item.IsBulletDraw) {
                var deltaTime = Time.time - item.ShotTimeBegin;
                BulletSegementPath newPointOfBullet = null;
                var layerCollection = new List<BulletSegementPath>();
                BulletSegementPath firstPointOfShot = null;
                var localTimespan = TimeSpan.FromSeconds(deltaTime);
                var shotedCount = 0;
                // The scan keeps the last verified segment as the start point and collects, in
                // path order, every unverified segment whose Time has passed. For example, with
                // times 0, 0.05, 0.1 and 0.15 s, elapsed 0.12 s, and only the first segment
                // verified, it collects 0.05 and 0.1, and newPointOfBullet becomes the 0.1
                // segment.
                for (var pointOfShotsIndex = 0; pointOfShotsIndex < item.ShotPath.Count; pointOfShotsIndex++) {
                    var currentPointOfShot = item.ShotPath[pointOfShotsIndex];
                    if (currentPointOfShot.IsVerifyTarget) {
                        firstPointOfShot = currentPointOfShot;
                        shotedCount++;
                    }
                    else if (!currentPointOfShot.IsVerifyTarget && currentPointOfShot.Time <= localTimespan) {
                        newPointOfBullet = currentPointOfShot;
                        newPointOfBullet.localTime = Time.time;
                        if (newPointOfBullet != null) {
                            layerCollection.Add(newPointOfBullet);
                        }
                    }
                }
                // If no segment is verified yet, the path starts again from its first two points.
                // Update only keeps paths with at least two points.
                if (firstPointOfShot == null) {
                    firstPointOfShot = item.ShotPath[0];
                    firstPointOfShot.IsVerifyTarget = true;
                    layerCollection = new List<BulletSegementPath>();
                    layerCollection.Add(item.ShotPath[1]);
                }

                var isDestroyBullet = false;
                if (firstPointOfShot != null) {
                    var beginPoint = firstPointOfShot;
                    if (layerCollection.Count > 0) {
                        for(var layerIndex=0; layerIndex < layerCollection.Count; layerIndex ++) {
                            var layerData = layerCollection[layerIndex];
                            // Each segment is marked before its raycast, so it is tested only
                            // once.
                            layerData.IsVerifyTarget = true;

                            RaycastHit hit;
                            // The 0.1 padding lets the ray reach just past the segment end, so a
                            // surface exactly at the end point still counts.
                            var diff = (layerData.Point - beginPoint.Point).magnitude + 0.1f;
                            var layerVector = layerData.Point - beginPoint.Point;
                            layerVector.Normalize();
                            if (Physics.Raycast(beginPoint.Point, layerVector, out hit, diff, 1660944384) && hit.transform != null) {
                                var isAudio = true;
                                // When the bullet camera is following this bullet and it hits the
                                // tracked layer-31 root object with a rigidbody, the hit is queued
                                // with a 3.4 s delay instead of being sent now. The camera then
                                // moves to the target and switches off.
                                if (GameSettings.IsShowFlyBullet && item.IsSlowMove && !item.IsSlowMoveDestroy && BulletCamera.gameObject.activeInHierarchy) {
                                    var camera = BulletCamera.GetComponent<BulletCamera>();
                                    var currentTransform = GetParent(hit.transform);
                                    if (currentTransform.gameObject.layer == 31 && item.TargetSlowMove == currentTransform &&
                                        hit.rigidbody != null) {
                                        isAudio = false;
                                        _sendTargetCollection.Add(new SendTargetMessage {
                                            Hit = hit,
                                            Energy = (float)layerData.Energy,
                                            Direction = layerVector,
                                            Delay = 3.4f
                                        });
                                    }
                                    camera.Change(layerData, layerData.Point - beginPoint.Point, false);

                                    if (hit.rigidbody != null) {
                                        camera.ChangeToTarget(hit, layerData, layerData.Point - beginPoint.Point);
                                    }
                                    camera.Deactive();
                                    item.IsSlowMoveDestroy = true;
                                }
                                
                                // Big-caliber bullets are not removed on a hit. The segments after
                                // the hit stay unverified and are raycast again from the hit
                                // segment on the next frame.
                                if (!WeaponState.Rifle.IsBigCaliber) {
                                    isDestroyBullet = true;
                                }
                                // A hit queued in _sendTargetCollection is not also delivered
                                // right away.
                                if (!isAudio) break;

                                // Every hit branch ends the segment loop after TargetDestroy is
                                // sent to the rigidbody's, collider's or hit transform's object.
                                // Receiving it is optional.
                                if (hit.rigidbody != null) {
                                    hit.rigidbody.transform.SendMessage("TargetDestroy", new CollisionDetectorScript.HitInfo {
                                        Direction = layerVector,
                                        RaycastHit = hit,
                                        Eneregy = (float)layerData.Energy
                                    }, SendMessageOptions.DontRequireReceiver);
                                    break;
                                }
                                else if (hit.collider != null) {
                                    hit.collider.transform.SendMessage("TargetDestroy", new CollisionDetectorScript.HitInfo {
                                        Direction = layerVector,
                                        RaycastHit = hit,
                                        Eneregy = (float)layerData.Energy
                                    }, SendMessageOptions.DontRequireReceiver);
                                    break;
                                }
                                else {
                                    hit.transform.SendMessage("TargetDestroy", new CollisionDetectorScript.HitInfo {
                                        Direction = layerVector,
                                        RaycastHit = hit,
                                        Eneregy = (float)layerData.Energy
                                    }, SendMessageOptions.DontRequireReceiver);
                                    break;
                                }
                            }
                            else {
                                if (GameSettings.IsShowFlyBullet) {
                                    var overwhelming = 20f;
                                    // Before slow motion starts, a ray from the aiming or main
                                    // camera on layer 25 looks for a layer-31 root target that is
                                    // not yet excluded.
                                    if (!item.IsSlowMove && !item.IsSlowMoveDestroy) {
                                        RaycastHit newPredictHit;
                                        var cameraForCast = WeaponState.IsAiming == true ? GameObject.Find("AimCamera").GetComponent<Camera>() : _mainCamera;
                                        var newPredictDirection = cameraForCast.transform.forward.normalized;
                                        if (Physics.Raycast(cameraForCast.transform.position, newPredictDirection,
                                            out newPredictHit, 4000f, 1 << 25)) {
                                            if (newPredictHit.transform != null) {
                                                var currentTransform = GetParent(newPredictHit.transform);
                                                if (currentTransform.gameObject.layer == 31) {
                                                    var isExists = false;
                                                    var camera = BulletCamera.GetComponent<BulletCamera>();
                                                    for (var excludedIndex = 0; excludedIndex < camera.Excluded.Count; excludedIndex++) {
                                                        if (camera.Excluded[excludedIndex] == currentTransform) {
                                                            isExists = true;
                                                            break;
                                                        }
                                                    }
                                                    if (!isExists) {
                                                        item.TargetSlowMove = currentTransform;
                                                        // Slow motion begins at the first segment more than
                                                        // 20 units short of the target's distance. For
                                                        // example, a target 300 units away gives 280.
                                                        var predictDistance = Mathf.Abs((cameraForCast.transform.position - currentTransform.position).magnitude) - overwhelming;
                                                        for (var shot = 0; shot < item.ShotPath.Count; shot++) {
                                                            var currentShot = item.ShotPath[shot];
                                                            if (currentShot.DistancAccurate > predictDistance) {
                                                                item.SlowMoveBeginSegment = currentShot;
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // If no start segment was found, slow motion is not tried
                                        // again for this bullet.
                                        if (item.SlowMoveBeginSegment == null) {
                                            item.IsSlowMoveDestroy = true;
                                        }
                                        
                                        // The extra 20 units lets the lookahead ray find the
                                        // target just before the bullet reaches it.
                                        diff += overwhelming;
                                        if (item.SlowMoveBeginSegment != null && item.SlowMoveBeginSegment.Distance < layerData.DistancAccurate) {
                                            if (Physics.Raycast(layerData.Point, layerVector, out hit, diff, 1 << 25)) {
                                                if (hit.transform != null) {
                                                    var currentTransform = GetParent(hit.transform);
                                                    if (currentTransform.gameObject.layer == 31 && item.TargetSlowMove == currentTransform) {
                                                        var camera = BulletCamera.GetComponent<BulletCamera>();
                                                        // Excluding the target keeps other bullets from
                                                        // starting slow motion on the same object. The
                                                        // camera is then detached and aimed at this bullet.
                                                        camera.Excluded.Add(currentTransform);
                                                        item.IsSlowMove = true;
                                                        BulletCamera.gameObject.transform.parent = null;
                                                        camera.TargetLookAt = item.PhysicObject.transform;
                                                        camera.Change(layerData, layerData.Point - beginPoint.Point, true);

                                                        BulletCamera.SetActive(true);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else if (BulletCamera.gameObject.activeInHierarchy && item.IsSlowMove && !item.IsSlowMoveDestroy) {
                                        // During slow motion, the camera is moved along each
                                        // segment the bullet passes.
                                        BulletCamera.GetComponent<BulletCamera>().Change(layerData, layerData.Point - beginPoint.Point, false);
                                    }
                                }
                            }

                            // The next segment is raycast from the end of this one, so the rays
                            // cover the path in a chain.
                            beginPoint = layerData;
                        }
                    }
                    else {
                        // With no new segments and every segment verified, the path is used up and
                        // the bullet is ended.
                        if (shotedCount == item.ShotPath.Count) {
                            isDestroyBullet = true;
                            item.IsSlowMove = false;
                            item.IsSlowMoveDestroy = true;
                            if(_brncrestObj != null) {
								_brncrestObj.transform.SendMessage("ShotAnotheCollision", SendMessageOptions.DontRequireReceiver);
							}
                        }
                    }

                    // The bullet's audio is stopped on its child or root, depending on the
                    // fly-bullet mode. The object stays active while slow motion follows it.
                    // Clearing PhysicObject and IsBulletDraw keeps this entry out of later frames.
                    if (isDestroyBullet) {
                        if (item.PhysicObject != null) {
                            BulletAudio dataAudio;
                            if (GameSettings.IsShowFlyBullet) {
                                dataAudio = item.PhysicObject.transform.GetChild(0).GetComponent<BulletAudio>();
                            }
                            else {
                                dataAudio = item.PhysicObject.GetComponent<BulletAudio>();
                            }
                            if (dataAudio != null) {
                                dataAudio.SetAudio(false);
                            }
                            if (!item.IsSlowMove) {
                                item.PhysicObject.SetActive(false);
                            }
                            
                            item.IsSlowMove = false;
                            item.PhysicObject = null;
                            item.IsBulletDraw = false;
                        }
                        // This bullet has ended; the other bullets in flight still move this frame.
                        continue;
                    }
                }

                // Outside slow motion, the bullet jumps to the newest segment reached this frame.
                // During slow motion its position is not set here.
                if (newPointOfBullet != null && item.PhysicObject != null) {
                    if (!item.IsSlowMove) {
                        var nextDirection = newPointOfBullet.Point - item.CurrentBulletPoistion;
                        nextDirection.Normalize();

                        if (GameSettings.IsShowFlyBullet) {
                            var axis = Vector3.Cross(Vector3.forward, item.CurrentBulletDirection);
                            var angle = Vector3.Dot(Vector3.forward, item.CurrentBulletDirection.normalized);

                            // Spins the model about its travel direction by 23 degrees per unit of
                            // Energy (an Energy of 2 gives 46 degrees). This is applied on top of
                            // the turn from world forward to the previous direction.
                            var spin = Quaternion.AngleAxis(23f * (float)newPointOfBullet.Energy, nextDirection);
                            item.PhysicObject.transform.GetChild(0).transform.localRotation = spin * Quaternion.AngleAxis(Mathf.Acos(angle) * Mathf.Rad2Deg, axis);
                        }
                        item.PhysicObject.transform.position = newPointOfBullet.Point;
                        item.CurrentBulletPoistion = newPointOfBullet.Point;
                        item.CurrentBulletDirection = nextDirection;
                        item.CurrentBulletSegement = newPointOfBullet;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Walks up the parents and returns the root of the hierarchy.
    /// </summary>
    private Transform GetParent(Transform currentTransform) {
        while (currentTransform.parent != null) {
            currentTransform = currentTransform.parent;
        }
        return currentTransform;
    }
}
