using System.Collections.Generic;
using UnityEngine;

namespace DecalsUnity
{
    /// <summary>
    /// Keeps its vertices in the space of the mesh they were cut from, with that mesh's bone
    /// weights, so that the same bones and bind poses skin them as they skin the mesh.
    /// </summary>
    public class SkinnedDecalsMesh : GenericDecalsMesh
    {
        internal readonly List<BoneWeight> BoneWeights = new List<BoneWeight>();
        private BoneWeight[] m_SourceBoneWeights;

        public SkinnedDecalsMesh(SkinnedDecals a_Decals) : base(a_Decals)
        {
        }

        public void Add(Mesh a_Mesh, Transform[] a_Bones, SkinQuality a_SkinQuality, Matrix4x4 a_WorldToMeshMatrix, Matrix4x4 a_MeshToWorldMatrix)
        {
            var projector = (SkinnedDecalProjector)ActiveProjector;
            projector.Bones = a_Bones;
            projector.BindPoses = a_Mesh.bindposes;
            projector.Quality = a_SkinQuality;
            m_SourceBoneWeights = a_Mesh.boneWeights;
            AddTriangles(a_Mesh.vertices, a_Mesh.normals, a_Mesh.triangles, Matrix4x4.identity, Matrix4x4.identity,
                a_WorldToMeshMatrix, a_MeshToWorldMatrix);
        }

        protected override void AddSourceVertex(int a_SourceIndex)
        {
            BoneWeights.Add(m_SourceBoneWeights[a_SourceIndex]);
        }

        /// <summary>
        /// A vertex cut on an edge takes the bone weights of the edge's end inside the box.
        /// </summary>
        internal override int CutEdge(int a_RelativeVertexLocationsOffset, int a_IndexA, int a_IndexB, Vector3 a_VertexA, Vector3 a_VertexB, bool a_IsVertexAInside, float a_IntersectionFactorAB)
        {
            BoneWeights.Add(BoneWeights[a_IsVertexAInside ? a_IndexA : a_IndexB]);
            return base.CutEdge(a_RelativeVertexLocationsOffset, a_IndexA, a_IndexB, a_VertexA, a_VertexB, a_IsVertexAInside, a_IntersectionFactorAB);
        }

        protected override void KeepVertices(int a_Offset, List<int> a_Kept)
        {
            base.KeepVertices(a_Offset, a_Kept);
            Keep(BoneWeights, a_Offset, a_Kept);
        }

        protected override void RemoveVertices(int a_Index, int a_Count)
        {
            base.RemoveVertices(a_Index, a_Count);
            BoneWeights.RemoveRange(a_Index, a_Count);
        }
    }
}
