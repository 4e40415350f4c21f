using System.Linq;
using DecalsUnity;
using UnityEngine;
using Xunit;

/// <summary>Bullet holes and blood marks: DecalScript's three decal sets, BloodDrop, and the projector geometry under them.</summary>
public class DecalTests : SceneTest
{
    readonly DecalScript _decals;
    readonly Transform _camera;
    static readonly Vector3 Eye = new Vector3(0f, 1f, -10f);

    // The scene: the player's DecalScript on the Player layer and the main camera, 10 m before the wall.
    public DecalTests()
    {
        Random.InitState(7);
        var player = new GameObject("Player") { layer = LayerMask.NameToLayer("Player") };
        _decals = player.AddComponent<DecalScript>();
        var camera = new GameObject("Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        _camera = camera.transform;
        _camera.position = Eye;
    }

    /// <summary>A two-triangle quad from o along u and v, facing Cross(u, v).</summary>
    static Mesh Quad(Vector3 o, Vector3 u, Vector3 v)
    {
        var n = Vector3.Cross(u, v).normalized;
        return new Mesh { vertices = new[] { o, o + u, o + u + v, o + v }, normals = new[] { n, n, n, n }, triangles = new[] { 0, 1, 2, 0, 2, 3 } };
    }

    static GameObject Target(string name, Mesh mesh, CollisionObjectType type)
    {
        var go = new GameObject(name);
        go.AddComponent<MeshFilter>().sharedMesh = mesh;
        go.AddComponent<MeshRenderer>();
        go.AddComponent<MeshCollider>().sharedMesh = mesh;
        go.AddComponent<CollisionDetectorScript>().CollisionType = type;
        return go;
    }

    // A 2x2 m wall at z = 0 facing the camera.
    static GameObject Wall(CollisionObjectType type) { return Target("Wall", Quad(new Vector3(-1f, 0f, 0f), Vector3.up * 2f, Vector3.right * 2f), type); }

    /// <summary>Fires along the camera's view as the shooter does: TargetDestroy by SendMessage to the hit body.</summary>
    RaycastHit Shoot(Vector3 from, Vector3 direction, string message = "TargetDestroy")
    {
        _camera.position = from;
        _camera.forward = direction;
        Assert.True(Physics.Raycast(from, direction, out var hit));
        (hit.rigidbody != null ? hit.rigidbody.transform : hit.collider.transform).SendMessage(message,
            new CollisionDetectorScript.HitInfo { RaycastHit = hit, Direction = direction.normalized });
        return hit;
    }

    static Mesh MeshOf(GenericDecals decals)
    {
        var r = decals.GetComponentInChildren<DecalsMeshRenderer>();
        return r != null ? r.MeshFilter.sharedMesh : decals.GetComponentInChildren<SkinnedDecalsMeshRenderer>().SkinnedMeshRenderer.sharedMesh;
    }

    static float Area(Mesh m)
    {
        float area = 0f;
        for (int i = 0; i < m.triangles.Length; i += 3)
            area += Vector3.Cross(m.vertices[m.triangles[i + 1]] - m.vertices[m.triangles[i]], m.vertices[m.triangles[i + 2]] - m.vertices[m.triangles[i]]).magnitude / 2f;
        return area;
    }

    /// <summary>Every vertex within the box's square section (side) around the shot's axis, and every UV in the frame, filling it.</summary>
    static void AssertDecal(Vector3[] world, Vector2[] uvs, Vector3 point, Vector3 axis, float side, UVRectangle frame)
    {
        Assert.NotEmpty(world);
        foreach (var v in world)
            Assert.True(Vector3.Cross(v - point, axis.normalized).magnitude <= side * 0.7072f + 1e-4f, "outside the box: " + v.ToString("F4") + " " + point.ToString("F4"));
        Assert.All(uvs, uv => Assert.True(uv.x >= frame.lowerLeftUV.x - 1e-4f && uv.y >= frame.lowerLeftUV.y - 1e-4f
            && uv.x <= frame.upperRightUV.x + 1e-4f && uv.y <= frame.upperRightUV.y + 1e-4f, "outside the frame: " + uv));
        Assert.Equal(frame.upperRightUV.x - frame.lowerLeftUV.x, uvs.Max(uv => uv.x) - uvs.Min(uv => uv.x), 3);
    }

    [Fact]
    public void Bullet_hole_on_a_wooden_mesh_is_its_surface_cut_to_the_box_off_by_the_mesh_offset_with_a_wood_frame()
    {
        Wall(CollisionObjectType.Wood);
        _decals.m_MeshOffset = 0.01f;
        EngineHost.Frame();
        var hit = Shoot(Eye, Vector3.forward);

        var mesh = MeshOf(_decals.m_DecalsInstanceLithmap);
        Assert.InRange(_decals.m_UVRectangleIndexLigthmap, 16, 18);
        // Square on: the hole is the box's 3 cm section, 1 cm before the wall.
        Assert.Equal(0.0009f, Area(mesh), 5);
        Assert.All(mesh.vertices, v => Assert.Equal(-0.01f, v.z, 4));
        AssertDecal(mesh.vertices, mesh.uv, hit.point, Vector3.forward, 0.03f, _decals.m_DecalsInstanceLithmap.CurrentUvRectangles[_decals.m_UVRectangleIndexLigthmap]);
        Assert.Equal(mesh.vertices.Length, mesh.normals.Length);
    }

    [Fact]
    public void A_bullet_hole_on_a_mesh_collider_without_a_renderer_is_cut_from_the_colliders_mesh()
    {
        var wall = Wall(CollisionObjectType.Wood);
        Object.DestroyImmediate(wall.GetComponent<MeshRenderer>());
        EngineHost.Frame();
        Shoot(Eye, Vector3.forward);
        Assert.Equal(0.0009f, Area(MeshOf(_decals.m_DecalsInstanceLithmap)), 5);
    }

    [Fact]
    public void Dynamic_decals_of_a_target_sit_under_it_and_move_with_it()
    {
        var board = Wall(CollisionObjectType.WoodWithMessage);
        board.transform.position = new Vector3(0.5f, 0f, 2f);
        board.transform.rotation = Quaternion.Euler(0f, 30f, 0f);
        var own = board.AddComponent<DecalScript>();
        own.IsDynamicDecal = true;
        EngineHost.Frame();
        var hit = Shoot(Eye, Vector3.forward);

        // The hole goes to the board's own set, under the board, and none to the player's.
        Assert.Single(own.m_DecalProjectors2);
        Assert.Empty(_decals.m_DecalProjectors2);
        var decals = own.m_DecalsInstanceLithmap;
        Assert.Same(board.transform, decals.transform.parent);
        var mesh = MeshOf(decals);
        var world = mesh.vertices.Select(v => decals.transform.TransformPoint(v)).ToArray();
        AssertDecal(world, mesh.uv, hit.point, Vector3.forward, 0.03f, decals.CurrentUvRectangles[own.m_UVRectangleIndexLigthmap]);
        Assert.All(world, v => Assert.Equal(0f, board.transform.InverseTransformPoint(v).z, 4));

        board.transform.position += Vector3.up;
        Assert.True((world[0] + Vector3.up - decals.transform.TransformPoint(mesh.vertices[0])).magnitude < 1e-4f);
    }

    // A 20x20 m terrain around the wall, a little under it and rising slowly along x.
    static GameObject Ground()
    {
        var data = new TerrainData { size = new Vector3(20f, 10f, 20f) };
        var heights = new float[33, 33];
        for (int z = 0; z < 33; z++)
            for (int x = 0; x < 33; x++) heights[z, x] = 0.1f + 0.002f * x;
        data.SetHeights(0, 0, heights);
        var ground = new GameObject("Terrain");
        ground.transform.position = new Vector3(-10f, -2f, -10f);
        ground.AddComponent<Terrain>().terrainData = data;
        ground.AddComponent<TerrainCollider>().terrainData = data;
        ground.AddComponent<CollisionDetectorScript>().CollisionType = CollisionObjectType.Terrain;
        return ground;
    }

    [Fact]
    public void Bullet_hole_on_terrain_follows_the_heights_under_the_box()
    {
        var ground = Ground();
        EngineHost.Frame();
        var direction = new Vector3(0.2f, -1f, 2f);
        var hit = Shoot(Eye, direction);

        var terrain = ground.GetComponent<Terrain>();
        var mesh = MeshOf(_decals.m_DecalsInstanceTerrain);
        Assert.Null(_decals.m_DecalsInstanceLithmap.GetComponentInChildren<DecalsMeshRenderer>());
        Assert.InRange(_decals.m_UVRectangleIndexLigthmap, 0, 6);
        Assert.All(mesh.vertices, v => Assert.Equal(terrain.SampleHeight(v) - 2f, v.y, 3));
        AssertDecal(mesh.vertices, mesh.uv, hit.point, direction, 0.03f, _decals.m_DecalsInstanceTerrain.CurrentUvRectangles[_decals.m_UVRectangleIndexLigthmap]);
        // The section seen slanting: its area grows as the surface turns from the shot.
        Assert.Equal(0.0009f / Mathf.Abs(Vector3.Dot(direction.normalized, hit.normal)), Area(mesh), 5);
    }

    /// <summary>A soldier as the level holds him: a skinned body on its spine bone, posed 20 cm aside of its bind pose,
    /// and on that bone the ragdoll's collider and rigidbody over the body.</summary>
    static SkinnedMeshRenderer Soldier()
    {
        var root = new GameObject("Soldier") { tag = "EnemySoldier" };
        var body = new GameObject("Body").AddComponent<SkinnedMeshRenderer>();
        var mesh = Quad(new Vector3(-0.3f, 0.5f, 0f), Vector3.up * 1.2f, Vector3.right * 0.6f);
        mesh.boneWeights = Enumerable.Repeat(new BoneWeight { boneIndex0 = 1, weight0 = 1f }, 4).ToArray();
        mesh.bindposes = new[] { Matrix4x4.identity, Matrix4x4.Translate(Vector3.down) };
        body.sharedMesh = mesh;
        body.bones = new[] { new GameObject("Hips").transform, new GameObject("Spine").transform };
        foreach (var t in new[] { body.transform }.Concat(body.bones)) t.SetParent(root.transform, false);
        var spine = body.bones[1].gameObject;
        spine.transform.localPosition = new Vector3(0.2f, 1f, 0f);
        spine.AddComponent<Rigidbody>().isKinematic = true;
        var box = spine.AddComponent<BoxCollider>();
        box.center = new Vector3(0f, 0.1f, 0.1f);
        box.size = new Vector3(0.6f, 1.2f, 0.2f);
        spine.AddComponent<CollisionDetectorScript>().CollisionType = CollisionObjectType.Ragdoll;
        return body;
    }

    [Fact]
    public void Blood_on_a_ragdoll_hit_is_a_skinned_decal_on_the_bodys_bones_and_bind_poses()
    {
        var body = Soldier();
        EngineHost.Frame();
        var hit = Shoot(Eye, Vector3.forward + Vector3.up * 0.03f);

        var renderer = _decals.m_DecalsInstance.GetComponentInChildren<DS_SkinnedDecalsMeshRenderer>().SkinnedMeshRenderer;
        var mesh = renderer.sharedMesh;
        Assert.Equal(body.bones, renderer.bones);
        Assert.Equal(body.sharedMesh.bindposes, mesh.bindposes);
        // Placed by the spine and its bind pose, the vertices lie on the body's surface around the hit.
        var placed = mesh.vertices.Select(v => (renderer.bones[1].localToWorldMatrix * mesh.bindposes[1]).MultiplyPoint3x4(v)).ToArray();
        Assert.All(placed, v => Assert.Equal(0f, v.z, 4));
        AssertDecal(placed, mesh.uv, hit.point, Vector3.forward, 0.03f, _decals.m_DecalsInstance.CurrentUvRectangles[_decals.m_UVRectangleIndex]);
        Assert.Equal(0.0009f, Area(mesh), 5);
        // Each vertex keeps the body's bone weights.
        Assert.Equal(mesh.vertices.Length, mesh.boneWeights.Length);
        Assert.All(mesh.boneWeights, w => Assert.Equal((1, 1f), (w.boneIndex0, w.weight0)));
        Assert.NotNull(GameObject.Find("BloodSplat(Clone)"));
    }

    // A blood splat throws one drop, which flies until it is gone.
    void ThrowDrop()
    {
        EngineHost.Frame();
        Shoot(Eye, Vector3.forward + Vector3.up * 0.03f, "TargetBloodStart");
        var drop = Object.FindObjectOfType<BloodDrop>();
        Assert.NotNull(drop);
        // The seed throws the drop out of the body (one thrown into the body is spent on it, leaving no mark).
        Random.InitState(1);
        for (int i = 0; i < 150 && drop != null; i++) EngineHost.Frame();
        Assert.True(drop == null);
    }

    [Fact]
    public void A_blood_drop_thrown_by_the_splat_leaves_one_decal_where_it_lands()
    {
        Soldier();
        Target("Ground", Quad(new Vector3(-50f, 0f, -50f), Vector3.forward * 100f, Vector3.right * 100f), CollisionObjectType.Terrain);
        ThrowDrop();

        // The drop is gone and its own set holds one decal: the box's 30 cm section laid flat on the ground.
        var decals = Object.FindObjectsOfType<DS_Decals>().Single(d => d.CurrentUvRectangles.Length == 2);
        var mesh = MeshOf(decals);
        Assert.Equal(0.09f, Area(mesh), 4);
        Assert.All(mesh.vertices, v => Assert.Equal(0f, v.y, 4));
        Assert.All(mesh.uv, uv => Assert.InRange(uv.x, -1e-4f, 0.5001f));
    }

    [Fact]
    public void A_blood_drop_that_lands_nowhere_leaves_no_decals_object_behind()
    {
        Soldier();
        ThrowDrop();
        EngineHost.Frame();
        Assert.DoesNotContain(Object.FindObjectsOfType<DS_Decals>(), d => d.CurrentUvRectangles.Length == 2);
    }

    [Fact]
    public void Past_the_caps_the_oldest_projector_leaves_its_mesh_and_the_mesh_shrinks()
    {
        Wall(CollisionObjectType.Metall);
        Soldier().transform.root.position = new Vector3(0f, 0f, -1f);
        _decals.m_MaximumNumberOfProjectors = 1;
        _decals.m_MaximumNumberOfProjectors2 = 2;
        EngineHost.Frame();
        // Holes: the third evicts the first; the mesh keeps just the second and third.
        for (int i = 0; i < 3; i++) Shoot(new Vector3(0.5f * i - 0.6f, 0.2f, -5f), Vector3.forward);
        var mesh = MeshOf(_decals.m_DecalsInstanceLithmap);
        Assert.Equal(2, _decals.m_DecalProjectors2.Count);
        Assert.All(mesh.vertices, v => Assert.True(v.x > -0.3f));
        Assert.All(mesh.triangles, t => Assert.InRange(t, 0, mesh.vertices.Length - 1));
        Assert.Equal(0.0018f, Area(mesh), 5);

        // Blood: a cap of one keeps only the latest mark.
        Shoot(Eye, Vector3.forward + Vector3.up * 0.03f);
        Shoot(Eye, Vector3.forward + Vector3.up * 0.06f);
        Assert.Single(_decals.m_DecalProjectors);
        var blood = MeshOf(_decals.m_DecalsInstance);
        Assert.Equal(0.0009f, Area(blood), 5);
        Assert.All(blood.vertices, v => Assert.True(v.y > 1.5f));
    }

    [Fact]
    public void Past_the_cap_a_hole_on_one_surface_kind_evicts_the_oldest_hole_from_the_other_kinds_mesh()
    {
        Wall(CollisionObjectType.Metall);
        Ground();
        _decals.m_MaximumNumberOfProjectors2 = 1;
        EngineHost.Frame();
        Shoot(Eye, Vector3.forward);
        Shoot(Eye, new Vector3(0.2f, -1f, 2f));
        Assert.Empty(MeshOf(_decals.m_DecalsInstanceLithmap).triangles);
        Shoot(Eye, Vector3.forward);
        Assert.Empty(MeshOf(_decals.m_DecalsInstanceTerrain).triangles);
        Assert.Equal(0.0009f, Area(MeshOf(_decals.m_DecalsInstanceLithmap)), 5);
    }

    [Fact]
    public void After_the_marks_are_cleared_a_new_mark_sits_just_above_its_new_neighbour()
    {
        GameObject Mark(float x) { var go = new GameObject("Mark"); go.transform.position = new Vector3(x, 0f, 0f); BulletMarkManager.Add(go); return go; }
        Mark(0f);
        Mark(0.25f);
        BulletMarkManager.ClearMarks();
        Mark(10f);
        Mark(20f);
        Mark(20.25f);
        Assert.Equal(3, BulletMarkManager.instance.pushDistances.Count);
        Assert.Equal(0.0011f, BulletMarkManager.instance.pushDistances[2], 5);
    }

    [Fact]
    public void Holes_take_the_frames_of_their_surfaces_style()
    {
        var wall = Wall(CollisionObjectType.Stone).GetComponent<CollisionDetectorScript>();
        _decals.m_MaximumNumberOfProjectors2 = 1;
        EngineHost.Frame();
        var styles = new[] { (CollisionObjectType.Stone, 7, 9), (CollisionObjectType.Metall, 10, 12), (CollisionObjectType.Tire, 0, 6), (CollisionObjectType.Wood, 16, 18) };
        foreach (var (type, first, last) in styles)
            for (int i = 0; i < 4; i++)
            {
                wall.CollisionType = type;
                Shoot(Eye, Vector3.forward);
                Assert.InRange(_decals.m_UVRectangleIndexLigthmap, first, last);
                var mesh = MeshOf(_decals.m_DecalsInstanceLithmap);
                AssertDecal(mesh.vertices, mesh.uv, new Vector3(0f, 1f, 0f), Vector3.forward, 0.03f, _decals.m_DecalsInstanceLithmap.CurrentUvRectangles[_decals.m_UVRectangleIndexLigthmap]);
            }
    }

    /// <summary>One projector through the mesh, the cutter and the offset, as DecalScript drives them.</summary>
    static Mesh Project(Mesh surface, Vector3 position, Vector3 forward, Vector3 scale, float cullingAngle)
    {
        var decals = Object.Instantiate(Resources.Load("Prefabs/DecalSystem/Prefabs/Bullet Decals") as GameObject).GetComponent<DS_Decals>();
        var decalsMesh = new DecalsMesh(decals);
        decalsMesh.AddProjector(new DecalProjector(position, ProjectorRotationUtility.ProjectorRotation(forward, Vector3.up), scale, cullingAngle, 0f, 0, 0));
        decalsMesh.Add(surface, Matrix4x4.identity, Matrix4x4.identity);
        new DecalsMeshCutter().CutDecalsPlanes(decalsMesh);
        decals.UpdateDecalsMeshes(decalsMesh);
        return MeshOf(decals);
    }

    [Fact]
    public void The_cutter_keeps_only_the_part_of_the_surface_inside_all_six_planes_of_the_box()
    {
        // A surface slanting 45 degrees, z = y + 0.05, under a 20x20 cm box reaching from z = -0.2 to 0.1:
        // the sides cut it to |x|, |y| <= 0.1 and the bottom to y <= 0.05.
        var slant = Quad(new Vector3(-1f, -1f, -0.95f), new Vector3(0f, 2f, 2f), Vector3.right * 2f);
        var mesh = Project(slant, new Vector3(0f, 0f, -0.2f), Vector3.forward, new Vector3(0.2f, 0.3f, 0.2f), 80f);
        Assert.Equal(0.2f * 0.15f * Mathf.Sqrt(2f), Area(mesh), 5);
        Assert.All(mesh.vertices, v =>
        {
            Assert.InRange(v.x, -0.1001f, 0.1001f);
            Assert.InRange(v.y, -0.1001f, 0.0501f);
            Assert.Equal(v.y + 0.05f, v.z, 4);
        });
        // The box hanging over the mesh's edge keeps the part on the mesh: here a quarter.
        var wall = Quad(Vector3.zero, Vector3.up, Vector3.right);
        Assert.Equal(0.01f, Area(Project(wall, new Vector3(0f, 0f, -0.1f), Vector3.forward, new Vector3(0.2f, 0.3f, 0.2f), 80f)), 5);
    }

    [Fact]
    public void Triangles_turned_from_the_projector_past_the_culling_angle_are_dropped()
    {
        Mesh Turned(float angle)
        {
            Vector3 u = Quaternion.Euler(angle, 0f, 0f) * Vector3.up * 2f, v = Vector3.right * 2f;
            return Quad(-(u + v) / 2f, u, v);
        }
        var scale = new Vector3(0.2f, 2f, 0.2f);
        Assert.NotEmpty(Project(Turned(75f), new Vector3(0f, 0f, -1f), Vector3.forward, scale, 80f).triangles);
        Assert.Empty(Project(Turned(85f), new Vector3(0f, 0f, -1f), Vector3.forward, scale, 80f).triangles);
        // The wall's back, seen from behind.
        Assert.Empty(Project(Turned(0f), new Vector3(0f, 0f, 1f), Vector3.back, scale, 80f).triangles);
    }
}
