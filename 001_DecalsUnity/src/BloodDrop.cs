/*
 * Flings a short-lived physics drop in a random direction and, when it strikes an object carrying
 * one of AllowedTags, projects a blood decal onto that terrain or mesh. Start loads the decal
 * prefab into a static field shared by all drops, then gives this drop its own DS_Decals instance
 * plus a DecalsMesh and cutter built around it. On a matching collision, BulletDecalGen places a
 * projector just in front of the contact point on the camera's side. It feeds the struck geometry
 * into the decals mesh, cuts and offsets it, uploads it to the instance, and the drop then
 * destroys itself.
 */
using System.Collections.Generic;
using DecalsUnity;
using UnityEngine;

public class BloodDrop : MonoBehaviour {
    [SerializeField] private float ChunkSpeed = 500;
    [SerializeField] private float TimeToLive = 2;

    private void Start () {
        // Requires a Rigidbody. Each axis draws independently from [-ChunkSpeed, ChunkSpeed], so
        // with the default 500 both direction and strength differ per drop.
        transform.GetComponent<Rigidbody>().AddForce(
            Random.Range(-ChunkSpeed, ChunkSpeed),
            Random.Range(-ChunkSpeed, ChunkSpeed), 
            Random.Range(-ChunkSpeed, ChunkSpeed)
        );
        // This is a lifetime cap; a matching collision destroys the drop sooner.
        Destroy(gameObject, TimeToLive);
        
        // Resources.Load runs only while the static prefab is still null, so later drops reuse the
        // loaded asset; isFirst is cleared on the first pass, but whether the load happens depends
        // only on the null check.
        if (isFirst || _mDecalsPrefab == null) {
            isFirst = false;
            if (_mDecalsPrefab == null) {
                _mDecalsPrefab = Resources.Load("Prefabs/DecalSystem/Prefabs/BloodDecals") as GameObject;
            }
        }
        // Each drop owns a separate decals instance, which outlives the drop once it holds a
        // decal.
        _mDecalsInstance = Instantiate(_mDecalsPrefab).GetComponent<DS_Decals>();

        if (_mDecalsInstance == null) {
            Debug.LogError("The decals prefab does not contain a DS_SkinnedDecals instance!");
            // Returning here leaves the decals mesh and cutter unassigned.
            return;
        }

        _mDecalsMesh = new DecalsMesh(_mDecalsInstance);
        _mDecalsMeshCutter = new DecalsMeshCutter();
        // Captured once, so terrain decals are placed using the instance's transform as it was at
        // Start.
        _mWorldToDecalsMatrix = _mDecalsInstance.CachedTransform.worldToLocalMatrix;
    }

    private void Update () {

    }

    // A drop that ends without leaving a decal takes its empty decals instance with it.
    private void OnDestroy () {
        if (_mDecalsInstance != null && _mDecalProjectors.Count == 0) {
            Destroy(_mDecalsInstance.gameObject);
        }
    }


    private Matrix4x4 _mWorldToDecalsMatrix;
    [SerializeField] string[] AllowedTags;
    /// <summary>
    /// Distance the projector is pulled back from the contact point toward the camera.
    /// </summary>
    [SerializeField] private float m_DecalProjectorOffset = 0.5f;
    [SerializeField] Vector3 m_DecalProjectorScale = new Vector3(0.03f, 0.3f, 0.03f);
    [SerializeField] float m_CullingAngle = 80.0f;
    [SerializeField] float m_MeshOffset;
    /// <summary>
    /// With the default of 1, each new decal first removes the previous one.
    /// </summary>
    [SerializeField] int m_MaximumNumberOfProjectors = 1;
    /// <summary>
    /// Kept oldest first, because BulletDecalGen evicts from index 0.
    /// </summary>
    private readonly List<DecalProjector> _mDecalProjectors = new List<DecalProjector>();
    public static bool isFirst = true;
    private static GameObject _mDecalsPrefab;
    public DS_Decals _mDecalsInstance;
    private DecalsMesh _mDecalsMesh;
    private DecalsMeshCutter _mDecalsMeshCutter;
    /// <summary>
    /// Index into CurrentUvRectangles, passed as both UV arguments of each projector.
    /// </summary>
    private int _mUVRectangleIndex;

    /// <summary>
    /// The loop doesn't stop at the first match, so a tag listed twice runs BulletDecalGen twice.
    /// Destroy takes effect at the end of the frame, so the object is still usable in later
    /// iterations.
    /// </summary>
    private void OnCollisionEnter(Collision col) {
        if (AllowedTags != null) {
            for (int i = 0; i < AllowedTags.Length; i++) {
                string tagName = AllowedTags[i];
                if (col.gameObject.CompareTag(tagName)) {
                    BulletDecalGen(col);
                    Destroy(gameObject);
                }
            }
        }
    }

    private void NextUVRectangleIndex() {
        _mUVRectangleIndex++;
        // Wraps to 0; with four rectangles the index runs 0, 1, 2, 3, 0.
        if (_mUVRectangleIndex >= _mDecalsInstance.CurrentUvRectangles.Length) {
            _mUVRectangleIndex = 0;
        }
    }

    private void BulletDecalGen (Collision col) {
        // Only the first contact point is used.
        ContactPoint contact = col.contacts[0];

        // Evicts at most one projector per hit; the Count > 0 test keeps a maximum of 0 from
        // indexing an empty list.
        if (_mDecalProjectors.Count >= m_MaximumNumberOfProjectors && _mDecalProjectors.Count > 0)
        {
            DecalProjector firstProjector = _mDecalProjectors[0];
            if (firstProjector != null)
            {
                _mDecalProjectors.Remove(firstProjector);
                _mDecalsMesh.RemoveProjector(firstProjector);
            }
        }

        Camera mainCam = Camera.main;
        if (mainCam == null) {
            // Fallback for when Camera.main is null, looking up the MainCamera tag directly.
            mainCam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        }

        Vector3 cameraPoint = contact.point - mainCam.transform.position;
        Vector3 cameraPointNormalize = cameraPoint.normalized;
        // Example: a camera at the origin, a contact at (0,0,10) and an offset of 0.5 give a
        // projector at (0,0,9.5).
        Vector3 projectorPosition = contact.point - m_DecalProjectorOffset * cameraPointNormalize;
        Quaternion projectorRotation = Quaternion.identity;
        // Random yaw so that successive decals don't share an orientation.
        projectorRotation *= Quaternion.Euler(0, Random.Range(0f, 360f), 0);

        // now test to see if we have hit the terrain or a mesh

        if (col.collider is TerrainCollider terrainCollider) // have we hit terrain?
        {
            Terrain terrain = terrainCollider.GetComponent<Terrain>();

            if (terrain != null) // is the terrain valid?
            {
                // Editor debug line along the projector offset, kept for 200 seconds.
                Debug.DrawLine(contact.point, contact.point - m_DecalProjectorOffset * cameraPointNormalize, Color.blue, 200, false);
                DecalProjector projector = new DecalProjector(
                    projectorPosition,
                    projectorRotation,
                    m_DecalProjectorScale,
                    m_CullingAngle,
                    m_MeshOffset,
                    _mUVRectangleIndex,
                    _mUVRectangleIndex
                );
                _mDecalProjectors.Add(projector);
                _mDecalsMesh.AddProjector(projector);
                // Only the terrain's position enters this matrix, with identity rotation and unit
                // scale.
                Matrix4x4 terrainToDecalsMatrix = _mWorldToDecalsMatrix * Matrix4x4.TRS(terrain.transform.position, Quaternion.identity, Vector3.one);
                // For each decal the order is: register the projector, add the geometry, cut it to
                // the projector's planes, offset the active projector's vertices, then upload to
                // the instance.
                _mDecalsMesh.Add(terrain, terrainToDecalsMatrix);
                _mDecalsMeshCutter.CutDecalsPlanes(_mDecalsMesh);
                _mDecalsMesh.OffsetActiveProjectorVertices();
                _mDecalsInstance.UpdateDecalsMeshes(_mDecalsMesh);
                // Advances only after a decal was produced.
                NextUVRectangleIndex();
            }
            else
            {
                Debug.LogError("Terrain is null!");
            }
        }

        // otherwise is it a mesh?
        else
        {
            MeshCollider meshCollider = col.collider.GetComponent<MeshCollider>();
            MeshFilter  meshFilter = col.collider.GetComponent<MeshFilter>();
            if (meshCollider != null || meshFilter != null) // is the mesh valid?
            {
                Mesh mesh = null;
                // The MeshCollider's mesh takes priority over the MeshFilter's.
                if (meshCollider != null)
                {
                    mesh = meshCollider.sharedMesh;
                }
                else
                {
                    mesh = meshFilter.sharedMesh;
                }
                // With no mesh, nothing is added and the UV index stays put, though an older
                // projector may already have been evicted above.
                if (mesh != null)
                {
                    DecalProjector projector = new DecalProjector(
                        projectorPosition,
                        projectorRotation,
                        m_DecalProjectorScale,
                        m_CullingAngle,
                        m_MeshOffset,
                        _mUVRectangleIndex,
                        _mUVRectangleIndex
                    );
                    _mDecalProjectors.Add(projector);
                    _mDecalsMesh.AddProjector(projector);
                    Matrix4x4 worldToObjectMatrix = col.collider.transform.worldToLocalMatrix;
                    Matrix4x4 objectToWorldMatrix = col.collider.transform.localToWorldMatrix;
                    
                    // The mesh path passes both matrices, while the terrain path folds them into
                    // one.
                    _mDecalsMesh.Add(mesh, worldToObjectMatrix, objectToWorldMatrix);
                    _mDecalsMeshCutter.CutDecalsPlanes(_mDecalsMesh);
                    _mDecalsMesh.OffsetActiveProjectorVertices();
                    _mDecalsInstance.UpdateDecalsMeshes(_mDecalsMesh);
                    NextUVRectangleIndex();
                }
            }
        }
    }
}
