using DecalsUnity;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Owns three decal sets: skinned blood decals, bullet holes on meshes, and bullet holes on
/// terrain. Each set keeps its own FIFO of projectors with a cap.
/// </summary>
public class DecalScript : MonoBehaviour
{
    /// <summary>
    /// This caps the skinned blood projectors. m_MaximumNumberOfProjectors2 caps the shared
    /// mesh/terrain bullet list.
    /// </summary>
    public int m_MaximumNumberOfProjectors = 10;
    public int m_MaximumNumberOfProjectors2 = 50;
    public float m_MeshOffset = 0f;
    public Vector3 m_DecalProjectorScale = new Vector3(0.03f, 0.3f, 0.03f);
    public Vector3 m_DecalProjectorScale2 = new Vector3(0.03f, 0.3f, 0.03f);
    public float m_CullingAngle = 80.0f;
    public float m_CullingAngle2 = 80.0f;
    public SkinnedDecalsMesh m_DecalsMesh;
    public SkinnedDecalsMeshCutter m_DecalsMeshCutter;
    public DecalsMesh m_DecalsMeshLithmap;
    public DecalsMeshCutter m_DecalsMeshCutterLigthmap;
    public DS_SkinnedDecals m_DecalsInstance;
    public DS_Decals m_DecalsInstanceLithmap;
    public GameObject m_DecalsPrefab;
    public GameObject m_DecalsPrefabLigthmap;
    public GameObject m_DecalsPrefabTerrain;
    public Matrix4x4 m_WorldToDecalsMatrixTerrain;
    public DecalsMeshCutter m_DecalsMeshCutterTerrain;
    public DecalsMesh m_DecalsMeshTerrain;
    public float m_DecalProjectorOffset = 0.05f;
    public float m_DecalProjectorOffset2 = 0.2f;
    public List<SkinnedDecalProjector> m_DecalProjectors = new List<SkinnedDecalProjector>();
    /// <summary>
    /// One list serves both terrain and mesh bullet holes. An eviction removes the oldest entry
    /// from the decal mesh that holds it, whatever the new hit struck.
    /// </summary>
    public List<DecalProjector> m_DecalProjectors2 = new List<DecalProjector>();
    public DS_Decals m_DecalsInstanceTerrain;
    public int m_UVRectangleIndexTerrain;
    public int m_UVRectangleIndex;
    public int m_UVRectangleIndexLigthmap;
    [SerializeField]
    public bool IsDynamicDecal = false;
    Camera _mainCamera;

    public enum DecalStyle
    {
        Common,
        Wood,
        Glass,
        Metall
    }

    // Use this for initialization
    void Start()
    {
        _mainCamera = Camera.main;
        // The skinned blood set is only created for non-dynamic scripts.
        if(!IsDynamicDecal)
        {
            if (m_DecalsPrefab == null)
                m_DecalsPrefab = Resources.Load("Prefabs/DecalSystem/Prefabs/Skinned Decals") as GameObject;

            m_DecalsInstance = GameObject.Instantiate(m_DecalsPrefab).GetComponent<DS_SkinnedDecals>();
            if (m_DecalsInstance == null)
            {
                Debug.LogError("The decals prefab does not contain a DS_SkinnedDecals instance!");
            }
            else
            {
                // Create logical representation of the received instance.
                m_DecalsMesh = new SkinnedDecalsMesh(m_DecalsInstance);
                // Create cutting utility.
                m_DecalsMeshCutter = new SkinnedDecalsMeshCutter();
            }
        }

        // Load DS_Decals prefab instance.
        if (m_DecalsPrefabLigthmap == null)
            m_DecalsPrefabLigthmap = Resources.Load("Prefabs/DecalSystem/Prefabs/Bullet Lightmap Decals") as GameObject;

        var decalsObject = GameObject.Instantiate(m_DecalsPrefabLigthmap);
        m_DecalsInstanceLithmap = decalsObject.GetComponent<DS_Decals>();
        if(IsDynamicDecal)
        {
            // SetParent with worldPositionStays false, followed by zeroing position and resetting
            // scale, puts the decals object exactly on this transform.
            decalsObject.transform.SetParent(transform, false);
            decalsObject.transform.localPosition = Vector3.zero;
            decalsObject.transform.localScale = Vector3.one;
        }

        if (m_DecalsInstanceLithmap == null)
        {
            Debug.LogError("The decals prefab does not contain a DS_Decals instance!");
        }
        else
        {
            // Create logical representation of the received instance.
            m_DecalsMeshLithmap = new DecalsMesh(m_DecalsInstanceLithmap);
            // Create cutting utility.
            m_DecalsMeshCutterLigthmap = new DecalsMeshCutter();
        }


        // Load DS_Decals prefab instance.
        if (FindObjectOfType(typeof(Terrain))||GameSettings.IsWorldCamera)
        {
            if (m_DecalsPrefabTerrain == null)
                m_DecalsPrefabTerrain = Resources.Load("Prefabs/DecalSystem/Prefabs/Bullet Decals") as GameObject;

            m_DecalsInstanceTerrain = GameObject.Instantiate(m_DecalsPrefabTerrain).GetComponent<DS_Decals>();
            if (m_DecalsInstanceTerrain == null)
            {
                Debug.LogError("The decals prefab does not contain a DS_Decals instance!");
            }
            else
            {
                // Create logical representation of the received instance.
                m_DecalsMeshTerrain = new DecalsMesh(m_DecalsInstanceTerrain);
                // Create cutting utility.
                m_DecalsMeshCutterTerrain = new DecalsMeshCutter();
                // Matrix for transforming between world and decals space of decals.
                m_WorldToDecalsMatrixTerrain = m_DecalsInstanceTerrain.CachedTransform.worldToLocalMatrix;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Adds one blood projector on the given skinned mesh, first evicting the oldest once the cap
    /// is reached. For example, with the cap at 10 the 11th hit removes the first.
    /// </summary>
    public void BloodDecaleGen(CollisionDetectorScript.HitInfo hitInfo, Transform meshObj)
    {
        var hit = hitInfo.RaycastHit;
        // Remove the oldest projectors.
        if (m_DecalProjectors.Count >= m_MaximumNumberOfProjectors && m_DecalProjectors.Count > 0)
        {
            SkinnedDecalProjector firstProjector = m_DecalProjectors[0];
            // A null first entry is not removed. The list then stays at the cap and grows by one
            // on every later hit.
            if (firstProjector != null)
            {
                m_DecalProjectors.Remove(firstProjector);
                m_DecalsMesh.RemoveProjector(firstProjector);
            }

        }

        if (meshObj != null)
        {
            var meshRend = meshObj.GetComponent<SkinnedMeshRenderer>();
            if (meshRend != null)
            {
                Mesh skinnedMesh = meshRend.sharedMesh;
                if (skinnedMesh != null)
                {
                    // Adjust decal position accordingly.
                    Vector3 position = hit.point - hitInfo.Direction * m_DecalProjectorOffset;
                    // Give the decal a rotation along the camera view, with random rotation.
                    var cameraObj = _mainCamera;
                    if (cameraObj == null)
                        cameraObj = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();

                    Quaternion rotation = ProjectorRotationUtility.ProjectorRotation(cameraObj.transform.forward, Vector3.up);
                    // A random spin around the projector's up axis stops repeated hits from
                    // looking identical.
                    rotation *= Quaternion.Euler(0f, Random.Range(0f, 360f), 0f);

                    Debug.DrawLine(hit.point, position, Color.blue, 200, false);
                    // The int overload of Random.Range excludes the max, so this yields 0 or 1.
                    // The clamp below never triggers.
                    m_UVRectangleIndex = Random.Range(0, 2);
                    if (m_UVRectangleIndex > 1)
                        m_UVRectangleIndex = 1;

                    SkinnedDecalProjector projector = new SkinnedDecalProjector(position, rotation, m_DecalProjectorScale, m_CullingAngle, m_MeshOffset, m_UVRectangleIndex, m_UVRectangleIndex);
                    // Add the projector to our list.
                    m_DecalProjectors.Add(projector);
                    // Add the projector to the logical representation of the decals, as well as all meshes intersected by it.
                    m_DecalsMesh.AddProjector(projector);

                    Transform hitTransform;

                    if (hit.rigidbody != null) // dynamic object
                    {
                        hitTransform = hit.rigidbody.transform;
                    }
                    else // static object
                    {
                        // A collider's transform is never null, so the fallback after ?? is not
                        // reached.
                        hitTransform = hit.collider.transform ?? hit.transform;
                    }

                    Matrix4x4 worldToMeshMatrix = hitTransform.worldToLocalMatrix;
                    Matrix4x4 meshToWorldMatrix = hitTransform.localToWorldMatrix;

                    // This assumes bones and bindposes have the same length and are in the same
                    // order.
                    for (int i = 0; i < meshRend.bones.Length; ++i)
                    {
                        var bone = meshRend.bones[i];
                        Matrix4x4 boneMatrix = meshRend.sharedMesh.bindposes[i];
                        // name is this DecalScript's object name. A bone with that name uses its
                        // bind pose one way and its inverse the other.
                        if (bone.name == name)
                        {
                            worldToMeshMatrix = boneMatrix;
                            meshToWorldMatrix = boneMatrix.inverse;
                        }
                    }

                    // Add the mesh to the logical representation of the decals. Notice the order of the parameters.
                    m_DecalsMesh.Add(skinnedMesh, meshRend.bones, meshRend.quality, worldToMeshMatrix, meshToWorldMatrix);
                    // Update decals mesh.
                    m_DecalsMeshCutter.CutDecalsPlanes(m_DecalsMesh);
                    // Offset projector vertices to avoid depth test conflicts with zero projector offset.
                    m_DecalsMesh.OffsetActiveProjectorVertices();
                    // Update decals mesh inside instance.
                    m_DecalsInstance.UpdateDecalsMeshes(m_DecalsMesh);
                }
            }
        }
    }

    /// <summary>
    /// Adds one bullet hole. The style picks an inclusive range of atlas frames: Common 0-6, Glass
    /// 7-9, Metall 10-12, Wood 16-18.
    /// </summary>
    public void BulletDecalGen(CollisionDetectorScript.HitInfo hitInfo, DecalStyle style)
    {

        int firstFrame = 0,
           lasFrame = 0;
        switch (style)
        {
            case DecalStyle.Common:
                firstFrame = 0;
                lasFrame = 6;
                break;
            case DecalStyle.Wood:
                firstFrame = 16;
                lasFrame = 18;
                break;
            case DecalStyle.Glass:
                firstFrame = 7;
                lasFrame = 9;
                break;
            case DecalStyle.Metall:
                firstFrame = 10;
                lasFrame = 12;
                break;
        }

        // The max is exclusive, so 1 is added to include lasFrame. An index past the atlas falls
        // back to frame 0.
        m_UVRectangleIndexLigthmap = Random.Range(firstFrame, lasFrame + 1);
        if (m_UVRectangleIndexLigthmap >= m_DecalsInstanceLithmap.CurrentUvRectangles.Length)
            m_UVRectangleIndexLigthmap = 0;

        var hit = hitInfo.RaycastHit;
        // Adjust decal position accordingly.
        Vector3 position = hit.point - m_DecalProjectorOffset2 * hitInfo.Direction;
        // Give the decal a rotation along the camera view, with random rotation.
        var cameraObj = _mainCamera;
        if (cameraObj == null)
            cameraObj = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        Quaternion rotation = ProjectorRotationUtility.ProjectorRotation(cameraObj.transform.forward, Vector3.up);
        rotation *= Quaternion.Euler(0f, Random.Range(0f, 360f), 0f);
        // Terrain hits take the terrain decal set. Any other collider goes to the mesh (lightmap)
        // set.
        TerrainCollider tc = hit.collider as TerrainCollider;
        DecalProjector projector;
        if (tc != null)
        {
            if (m_DecalProjectors2.Count >= m_MaximumNumberOfProjectors2 && m_DecalProjectors2.Count > 0)
            {
                var firstProjector = m_DecalProjectors2[0];
                if (firstProjector != null)
                {
                    m_DecalProjectors2.Remove(firstProjector);
                    if (m_DecalsMeshTerrain.Projectors.Contains(firstProjector))
                        m_DecalsMeshTerrain.RemoveProjector(firstProjector);
                    else
                    {
                        m_DecalsMeshLithmap.RemoveProjector(firstProjector);
                        m_DecalsInstanceLithmap.UpdateDecalsMeshes(m_DecalsMeshLithmap);
                    }
                }

            }
            Terrain terrain = tc.GetComponent<Terrain>();
            if (terrain != null)
            {
                Debug.DrawLine(hit.point, hit.point - m_DecalProjectorOffset2 * hitInfo.Direction, Color.blue, 200, false);
                 projector = new DecalProjector(position, rotation, m_DecalProjectorScale2,
                      m_CullingAngle2, m_MeshOffset, m_UVRectangleIndexLigthmap, m_UVRectangleIndexLigthmap);
                // Add the projector to our list.
                m_DecalProjectors2.Add(projector);
                // Add the projector to the logical representation of the decals.
                m_DecalsMeshTerrain.AddProjector(projector);
                // Calculate terrain transform.
                Matrix4x4 relXform = m_WorldToDecalsMatrixTerrain * Matrix4x4.TRS(terrain.transform.position, Quaternion.identity, Vector3.one);
                // Add the terrain to the logical representation of the decals.
                m_DecalsMeshTerrain.Add(terrain, relXform);
                // Update decals mesh.
                m_DecalsMeshCutterTerrain.CutDecalsPlanes(m_DecalsMeshTerrain);
                // Offset projector vertices to avoid depth test conflicts with zero projector offset.
                m_DecalsMeshTerrain.OffsetActiveProjectorVertices();
                // Update decals mesh inside instance.
                m_DecalsInstanceTerrain.UpdateDecalsMeshes(m_DecalsMeshTerrain);
            }
            else
            {
                Debug.LogError("Terrain is null!");
            }

        }
        else
        {
            if (m_DecalProjectors2.Count >= m_MaximumNumberOfProjectors2 && m_DecalProjectors2.Count > 0)
            {
                DecalProjector firstProjector = m_DecalProjectors2[0];
                if (firstProjector != null)
                {
                    m_DecalProjectors2.Remove(firstProjector);
                    if (m_DecalsMeshTerrain != null && m_DecalsMeshTerrain.Projectors.Contains(firstProjector))
                    {
                        m_DecalsMeshTerrain.RemoveProjector(firstProjector);
                        m_DecalsInstanceTerrain.UpdateDecalsMeshes(m_DecalsMeshTerrain);
                    }
                    else
                        m_DecalsMeshLithmap.RemoveProjector(firstProjector);
                }

            }

            // MeshCollider is tried first. A MeshFilter on the collider's object is only used when
            // there is no MeshCollider.
            MeshCollider meshCollider = hit.collider.GetComponent<MeshCollider>();
            MeshFilter meshFilter = hit.collider.GetComponent<MeshFilter>();
            // Try to obtain a mesh either from mesh collider or mesh filter.

            if (meshCollider != null || meshFilter != null)
            {
                Mesh hitMesh = null;

                if (meshCollider != null)
                {
                    hitMesh = meshCollider.sharedMesh;
                }
                else if (meshFilter != null)
                {
                    hitMesh = meshFilter.sharedMesh;
                }

                if (hitMesh != null)
                {
                    // Create a new decal projector. 
                      projector = new DecalProjector(position, rotation, m_DecalProjectorScale2,
                        m_CullingAngle2, m_MeshOffset, m_UVRectangleIndexLigthmap, m_UVRectangleIndexLigthmap);
                    // Add the projector to our list.
                    m_DecalProjectors2.Add(projector);
                    // Add the projector to the logical representation of the decals, as well as all meshes intersected by it.
                    m_DecalsMeshLithmap.AddProjector(projector);
                   
                    // Calculate local to world and world to local transform.
                   
                    Matrix4x4 worldToMeshMatrix = hit.collider.transform.worldToLocalMatrix;
                    Matrix4x4 meshToWorldMatrix = hit.collider.transform.localToWorldMatrix;

                    // Add the mesh to the logical representation of the decals. Notice the order of the parameters.
                    m_DecalsMeshLithmap.Add(hitMesh, worldToMeshMatrix, meshToWorldMatrix);
                    // Update decals mesh.
                    m_DecalsMeshCutterLigthmap.CutDecalsPlanes(m_DecalsMeshLithmap);
                    // Offset projector vertices to avoid depth test conflicts with zero projector offset.
                    m_DecalsMeshLithmap.OffsetActiveProjectorVertices();
                    // Update decals mesh inside instance.
                    m_DecalsInstanceLithmap.UpdateDecalsMeshes(m_DecalsMeshLithmap);
                }
            }

        }
    }
}
