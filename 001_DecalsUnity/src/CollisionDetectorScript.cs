/*
 * Reacts to a bullet hit on the object it sits on. TargetDestroy switches on the serialized
 * collision type and, depending on the case, spawns a surface effect, asks a DecalScript for a
 * bullet hole, or changes physics and animation state. Ragdoll hits go on to TargetBloodStart,
 * which looks for a skinned mesh under the hierarchy root and requests a blood decal. The
 * DecalScript is looked up on the first hit and then cached, and effect prefabs are loaded from
 * Resources on first use and kept in fields. Ring hits send their name to the object named
 * BenchrestTerrain, which is found in Start, and other hits send it ShotAnotheCollision.
 */
using System.Collections.Generic;
using UnityEngine;

public class CollisionDetectorScript : MonoBehaviour
{
    /// <summary>
    /// Data for one shot, passed unchanged to DecalScript. Direction is used to back the decal
    /// projector off the surface and to orient the blood effect. When IsHideBlood is true, ragdoll
    /// hits skip the blood decal and the splat.
    /// </summary>
    public struct HitInfo
    {
        public RaycastHit RaycastHit { set; get; }
        public Vector3 Direction { set; get; }

        public float Eneregy { set; get; }
        public bool IsHideBlood { set; get; }
    }

    [SerializeField]
    CollisionObjectType _collisionObjectType = default;

    public CollisionObjectType CollisionType
    {
        get => _collisionObjectType;
        set => _collisionObjectType = value;
    }

    GameObject decalPrefab;
    GameObject bloodEffectPrefab;
    GameObject softBodyEffectPrefab;
    GameObject metallEffectPrefab;
    GameObject woodEffectPrefab;
    DecalScript _decalScript;
    /// <summary>
    /// Found by name in Start and null when the scene has no such object. In that case Shot goes to
    /// the struck transform and no miss message is sent.
    /// </summary>
    GameObject _brncrestObj;

    // Use this for initialization
    void Start()
    {
        _brncrestObj = GameObject.Find("BenchrestTerrain");
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Returns the first DecalScript on the Player layer, or else the last one FindObjectsOfType
    /// yields. It returns null when the scene has none.
    /// </summary>
    private DecalScript GetDeaclScript()
    {
        DecalScript ds = null;

        foreach (var item in Object.FindObjectsOfType<DecalScript>())
        {
            ds = item;
            if (ds.gameObject.layer == LayerMask.NameToLayer("Player"))
                break;
        }

        return ds;
    }


    public void TargetBloodStart(HitInfo hit)
    {
        if (_decalScript == null)
        {
            _decalScript = GetDeaclScript();
        }
        // Every transform under the hierarchy root is scanned, and the last one with a
        // SkinnedMeshRenderer wins. With several skinned meshes, only that last one gets the
        // decal.
        Transform[] transforms = GetParent().GetComponentsInChildren<Transform>();
        Transform parentWithSkinnedMesh = null;
        for (int i = 0; i < transforms.Length; ++i)
        {
            Transform transform = transforms[i];
            if (transform.GetComponent<SkinnedMeshRenderer>() != null)
            {
                parentWithSkinnedMesh = transform;
            }
        }

        // With no skinned mesh, no decal is made, but the splat below still spawns.
        if (parentWithSkinnedMesh != null)
        {
            _decalScript.BloodDecaleGen(hit, parentWithSkinnedMesh);
        }

        if (bloodEffectPrefab == null)
            bloodEffectPrefab = Resources.Load("Prefabs/Effects/BloodSplat") as GameObject;

        // The effect's forward axis points opposite to Direction, back out of the entry side.
        Quaternion newQuaternion = Quaternion.LookRotation(-hit.Direction);
        Object.Instantiate(bloodEffectPrefab, hit.RaycastHit.point, newQuaternion);
    }

    public void TargetDestroy(HitInfo hit)
    {
        bool isFindTarget = false;
        if (_decalScript == null)
        {
            _decalScript = GetDeaclScript();
        }
        switch (CollisionType)
        {
            // This case acts on the hierarchy root, not this collider. The root's Rigidbody is
            // removed, its collider and Animator or Animation are disabled, and StopAnimator
            // receives the HitInfo without requiring a receiver.
            case CollisionObjectType.Ragdoll:
                var parent = GetParent();
                if (parent != null)
                {
                    var rb = parent.GetComponent<Rigidbody>();
                    var collider = parent.GetComponent<Collider>();
                    if (rb != null)
                    {
                        // Destroy takes effect at the end of the frame, so the body is made
                        // kinematic first to stop its simulation for the rest of this frame.
                        rb.isKinematic = true;
                        Destroy(rb);
                    }
                    if (collider != null)
                        collider.enabled = false;

                    parent.SendMessage("StopAnimator", hit,
                        SendMessageOptions.DontRequireReceiver);

                    var animator = parent.GetComponent<Animator>();
                    if (animator != null)
                        animator.enabled = false;

                    var animation = parent.GetComponent<Animation>();
                    if (animation != null)
                        animation.enabled = false;
                    if (!hit.IsHideBlood)
                        TargetBloodStart(hit);
                }
                break;
            // Turns on gravity for this object's own Rigidbody, so a struck object starts to fall.
            case CollisionObjectType.Rigidbody:
                var riBo = GetComponent<Rigidbody>();
                if (riBo != null)
                {
                    riBo.useGravity = true;
                }
                _decalScript.BulletDecalGen(hit, DecalScript.DecalStyle.Common);
                break;
            case CollisionObjectType.Terrain:
                GenerateEffectsAndSoundForSoftBody(hit);
                _decalScript.BulletDecalGen(hit, DecalScript.DecalStyle.Common);
                break;
            // Stone reuses the metal effect and sound but uses the Glass decal frames.
            case CollisionObjectType.Stone:
                GenerateEffectsAndSoundForMetall(hit);
                _decalScript.BulletDecalGen(hit, DecalScript.DecalStyle.Glass);
                break;
            // Tire hits get a decal only, with no effect.
            case CollisionObjectType.Tire:
                _decalScript.BulletDecalGen(hit, DecalScript.DecalStyle.Common);
                break;
            case CollisionObjectType.SoftBody:
                GenerateEffectsAndSoundForSoftBody(hit);
                _decalScript.BulletDecalGen(hit, DecalScript.DecalStyle.Common);
                break;
            case CollisionObjectType.Metall:
                GenerateEffectsAndSoundForMetall(hit);
                _decalScript.BulletDecalGen(hit, DecalScript.DecalStyle.Metall);
                break;
            case CollisionObjectType.Wood:
                GenerateEffectsAndSoundForWood(hit);
                _decalScript.BulletDecalGen(hit, DecalScript.DecalStyle.Wood);
                break;
            // No decal is made here; the target is handed to physics instead. Unity requires a
            // convex MeshCollider on a non-kinematic Rigidbody, so convex is set before the body
            // is released with gravity and its ConstantForce.
            case CollisionObjectType.WoodTarget:
                GenerateEffectsAndSoundForWood(hit);
                var mecom=GetComponent<MeshCollider>();
                if (mecom != null)
                {
                    mecom.convex = true;
                }
                var rbody = GetComponent<Rigidbody>();
                if (rbody != null)
                {
                    rbody.isKinematic = false;
                    rbody.useGravity = true;
                }
                if (GetComponent<ConstantForce>()!=null)
                {
                    GetComponent<ConstantForce>().enabled = true;
                }
                break;
            case CollisionObjectType.WoodWithMessage:
                GenerateEffectsAndSoundForWood(hit);
                var hitTransform = hit.RaycastHit.transform;
                DecalScript ds = null;
                // Walks up from the struck transform to the nearest DecalScript, so a target with
                // its own decal system gets the hole. If none is found, the cached one is used.
                while (hitTransform != null && !ds)
                {
                    ds = hitTransform.GetComponent<DecalScript>();
                    hitTransform = hitTransform.parent;
                }
                if (ds)
                {
                    ds.BulletDecalGen(hit, DecalScript.DecalStyle.Wood);
                }
                else
                {
                    _decalScript.BulletDecalGen(hit, DecalScript.DecalStyle.Wood);
                }
              
                if (hit.RaycastHit.transform!=null)
                {
                    // The ring's name is its score; the benchrest object, when there is one, counts it.
                    (_brncrestObj != null ? _brncrestObj.transform : hit.RaycastHit.transform).SendMessage("Shot", hit.RaycastHit.transform.name,
                        SendMessageOptions.DontRequireReceiver);
                    // This is the only place that marks a ring hit, which suppresses the miss
                    // message below.
                    isFindTarget = true;
                }
                break;
        }

        // Every other case, and a WoodWithMessage hit with no transform, reports
        // ShotAnotheCollision when the benchrest object exists.
        if (isFindTarget == false)
            if (_brncrestObj != null)
                _brncrestObj.transform.SendMessage("ShotAnotheCollision",
                    SendMessageOptions.DontRequireReceiver);

    }

    void GenerateEffectsAndSoundForWood(HitInfo hit)
    {
        if (woodEffectPrefab == null)
            woodEffectPrefab = Resources.Load("Prefabs/Effects/WoodShotEffect") as GameObject;

        // FromToRotation aligns the effect's up axis with the surface normal, so it sprays out of
        // the surface whatever the shot direction.
        Quaternion newQuaternion = Quaternion.FromToRotation(Vector3.up, hit.RaycastHit.normal);
        Object.Instantiate(woodEffectPrefab, hit.RaycastHit.point, newQuaternion);
    }

    void GenerateEffectsAndSoundForSoftBody(HitInfo hit)
    {
        if (softBodyEffectPrefab == null)
            softBodyEffectPrefab = Resources.Load("Prefabs/Effects/SoftBodyShotEffect") as GameObject;

        Quaternion newQuaternion = Quaternion.FromToRotation(Vector3.up, hit.RaycastHit.normal);
        Object.Instantiate(softBodyEffectPrefab, hit.RaycastHit.point, newQuaternion);
    }

    void GenerateEffectsAndSoundForMetall(HitInfo hit)
    {
        if (metallEffectPrefab == null)
            metallEffectPrefab = Resources.Load("Prefabs/Effects/MetallShotEffect") as GameObject;

        Quaternion newQuaternion = Quaternion.FromToRotation(Vector3.up, hit.RaycastHit.normal);
        Object.Instantiate(metallEffectPrefab, hit.RaycastHit.point, newQuaternion);

        // Of the three effect methods, only this one plays a sound: the struck object's
        // AudioSource clip, once, if the object has one.
        if (hit.RaycastHit.transform.GetComponent<AudioSource>() != null)
            hit.RaycastHit.transform.GetComponent<AudioSource>().PlayOneShot(
                hit.RaycastHit.transform.GetComponent<AudioSource>().clip);
    }


    /// <summary>
    /// Spawns a BulletDecal quad aligned with the normal and parents it to the struck transform. It
    /// then clamps each vertex, in world space, into the collider's axis-aligned bounds, so a decal
    /// does not overhang the object. For example, with bounds max x 1.0, a vertex at world x 1.02
    /// moves to 1.0 and is converted back to local space. Reading MeshFilter.mesh gives this
    /// instance its own mesh copy, so the prefab's shared mesh is untouched.
    /// </summary>
    GameObject DecalGen(RaycastHit hit)
    {
        if (!decalPrefab)
        {
            decalPrefab = Resources.Load("Prefabs/BulletDecal") as GameObject;
        }

        Vector3 position = hit.point;
        Vector3 normal = hit.normal;
        Collider target = hit.collider;
        GameObject decalInstantion = Object.Instantiate(decalPrefab, position,
            Quaternion.FromToRotation(Vector3.up, normal));
        decalInstantion.transform.parent = hit.transform;
        Mesh mesh = (decalInstantion.GetComponent(typeof(MeshFilter)) as MeshFilter).mesh;
        Vector3[] verticies = mesh.vertices;
        for (int index = 0; index < verticies.Length; index++)
        {
            verticies[index] = decalInstantion.transform.TransformPoint(verticies[index]);
            if (verticies[index].x > target.bounds.max.x)
                verticies[index].x = target.bounds.max.x;
            if (verticies[index].x < target.bounds.min.x)
                verticies[index].x = target.bounds.min.x;
            if (verticies[index].y > target.bounds.max.y)
                verticies[index].y = target.bounds.max.y;
            if (verticies[index].y < target.bounds.min.y)
                verticies[index].y = target.bounds.min.y;
            if (verticies[index].z > target.bounds.max.z)
                verticies[index].z = target.bounds.max.z;
            if (verticies[index].z < target.bounds.min.z)
                verticies[index].z = target.bounds.min.z;
            verticies[index] = decalInstantion.transform.InverseTransformPoint(verticies[index]);

            mesh.vertices = verticies;
        }

        return decalInstantion;
    }
    /// <summary>
    /// Returns the topmost ancestor, or this transform itself when it is a root.
    /// </summary>
    private Transform GetParent()
    {
        Transform parent = transform;
        while (parent.parent != null)
        {
            parent = parent.parent;
        }
        return parent;
    }
    /// <summary>
    /// Lists this transform first, then each ancestor up to the root last.
    /// </summary>
    private Transform[] GetParents()
    {
        List<Transform> list = new List<Transform>();
        Transform parent = transform;
        list.Add(parent);
        while (parent.parent != null)
        {
            parent = parent.parent;
            list.Add(parent);
        }
        return list.ToArray();
    }



}
