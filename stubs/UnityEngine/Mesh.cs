// Stand-in for UnityEngine.Mesh (Unity engine, not available here): holds its arrays.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        /// <summary>
        /// A plain field that gives the stored array itself, so editing its elements changes the
        /// mesh; Unity's property returns a copy.
        /// </summary>
        public Vector3[] vertices = new Vector3[0];
        public Vector3[] normals = new Vector3[0];
        public Vector4[] tangents = new Vector4[0];
        public Vector2[] uv = new Vector2[0];
        /// <summary>
        /// Assigning it here neither checks the indices against the vertices nor recalculates
        /// bounds, both of which Unity's setter does.
        /// </summary>
        public int[] triangles = new int[0];
        public BoneWeight[] boneWeights = new BoneWeight[0];
        public Matrix4x4[] bindposes = new Matrix4x4[0];
        public Bounds bounds;

        public int vertexCount { get { return vertices.Length; } }

        // The submeshes as subMeshCount and SetTriangles made them (none: triangles is the one submesh);
        // triangles holds them all in a row.
        int[][] m_SubMeshes;

        public int subMeshCount
        {
            get { return m_SubMeshes == null ? 1 : m_SubMeshes.Length; }
            set
            {
                var old = m_SubMeshes ?? new[] { triangles };
                m_SubMeshes = new int[value][];
                for (int i = 0; i < value; i++) m_SubMeshes[i] = i < old.Length ? old[i] : new int[0];
            }
        }

        public void SetTriangles(int[] submeshTriangles, int submesh)
        {
            m_SubMeshes[submesh] = submeshTriangles;
            var all = new List<int>();
            foreach (var t in m_SubMeshes) all.AddRange(t);
            triangles = all.ToArray();
        }

        public void Clear()
        {
            vertices = new Vector3[0]; normals = new Vector3[0]; tangents = new Vector4[0]; uv = new Vector2[0];
            triangles = new int[0]; boneWeights = new BoneWeight[0]; m_SubMeshes = null;
        }

        public void RecalculateBounds()
        {
            if (vertices.Length == 0) { bounds = new Bounds(); return; }
            var b = new Bounds(vertices[0], Vector3.zero);
            foreach (var v in vertices) b.Encapsulate(v);
            bounds = b;
        }

        /// <summary>One mesh of all the instances' vertices (moved by their transforms), the triangles of each one's
        /// submesh, and uvs.</summary>
        public void CombineMeshes(CombineInstance[] combine)
        {
            var v = new List<Vector3>(); var t = new List<int>(); var u = new List<Vector2>();
            foreach (var c in combine)
            {
                foreach (var i in (c.mesh.m_SubMeshes == null ? c.mesh.triangles : c.mesh.m_SubMeshes[c.subMeshIndex])) t.Add(i + v.Count);
                foreach (var p in c.mesh.vertices) v.Add(c.transform.MultiplyPoint3x4(p));
                u.AddRange(c.mesh.uv);
            }
            Clear();
            // Normals, tangents and bone weights come out empty here, where Unity combines them as
            // well.
            vertices = v.ToArray(); triangles = t.ToArray(); uv = u.Count == v.Count ? u.ToArray() : new Vector2[0];
            RecalculateBounds();
        }
    }

    public struct CombineInstance
    {
        public Mesh mesh;
        public int subMeshIndex;
        public Matrix4x4 transform;
    }

    public struct BoneWeight
    {
        public int boneIndex0, boneIndex1, boneIndex2, boneIndex3;
        public float weight0, weight1, weight2, weight3;
    }
}
