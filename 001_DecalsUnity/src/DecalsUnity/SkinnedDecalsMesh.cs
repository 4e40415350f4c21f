using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DecalsUnity
{
    /// <summary>
    /// Cuts the mesh where its bones hold it now, in world space, and keeps for each vertex the
    /// matrix back into the space of the mesh it was cut from, with that mesh's bone weights, so
    /// that the same bones and bind poses skin the decal as they skin the mesh.
    /// </summary>
    public class SkinnedDecalsMesh : GenericDecalsMesh
    {
        internal readonly List<BoneWeight> BoneWeights = new List<BoneWeight>();
        internal readonly List<Matrix4x4> WorldToMeshMatrices = new List<Matrix4x4>();
        private BoneWeight[] m_SourceBoneWeights;
        private Matrix4x4[] m_SourceWorldToMeshMatrices;

        public SkinnedDecalsMesh(SkinnedDecals a_Decals) : base(a_Decals)
        {
        }

        /// <summary>
        /// The bones and bind poses place the mesh, so the struck body's matrices are not needed.
        /// </summary>
        public void Add(Mesh a_Mesh, Transform[] a_Bones, SkinQuality a_SkinQuality, Matrix4x4 a_WorldToMeshMatrix, Matrix4x4 a_MeshToWorldMatrix)
        {
            var projector = (SkinnedDecalProjector)ActiveProjector;
            projector.Bones = a_Bones;
            projector.BindPoses = a_Mesh.bindposes;
            projector.Quality = a_SkinQuality;
            m_SourceBoneWeights = a_Mesh.boneWeights;
            Matrix4x4[] meshToWorld = m_SourceBoneWeights.Select(w => SkinMatrix(w, a_Bones, a_Mesh.bindposes)).ToArray();
            m_SourceWorldToMeshMatrices = meshToWorld.Select(m => m.inverse).ToArray();
            AddTriangles(a_Mesh.vertices.Select((v, i) => meshToWorld[i].MultiplyPoint3x4(v)).ToArray(),
                a_Mesh.normals.Select((n, i) => meshToWorld[i].MultiplyVector(n)).ToArray(), a_Mesh.triangles,
                Matrix4x4.identity, Matrix4x4.identity, Matrix4x4.identity, Matrix4x4.identity);
        }

        /// <summary>
        /// Where a vertex's bones hold it now: their current frames times their bind poses, blended
        /// by its weights.
        /// </summary>
        private static Matrix4x4 SkinMatrix(BoneWeight a_Weight, Transform[] a_Bones, Matrix4x4[] a_BindPoses)
        {
            int[] bones = { a_Weight.boneIndex0, a_Weight.boneIndex1, a_Weight.boneIndex2, a_Weight.boneIndex3 };
            float[] weights = { a_Weight.weight0, a_Weight.weight1, a_Weight.weight2, a_Weight.weight3 };
            var skin = Matrix4x4.zero;
            for (int k = 0; k < 4; k++)
            {
                if (weights[k] > 0f)
                {
                    Matrix4x4 bone = a_Bones[bones[k]].localToWorldMatrix * a_BindPoses[bones[k]];
                    for (int e = 0; e < 16; e++)
                    {
                        skin[e] += weights[k] * bone[e];
                    }
                }
            }
            return skin;
        }

        protected override void AddSourceVertex(int a_SourceIndex)
        {
            BoneWeights.Add(m_SourceBoneWeights[a_SourceIndex]);
            WorldToMeshMatrices.Add(m_SourceWorldToMeshMatrices[a_SourceIndex]);
        }

        /// <summary>
        /// A vertex cut on an edge takes the bone weights and matrix of the edge's end inside the box.
        /// </summary>
        internal override int CutEdge(int a_RelativeVertexLocationsOffset, int a_IndexA, int a_IndexB, Vector3 a_VertexA, Vector3 a_VertexB, bool a_IsVertexAInside, float a_IntersectionFactorAB)
        {
            BoneWeights.Add(BoneWeights[a_IsVertexAInside ? a_IndexA : a_IndexB]);
            WorldToMeshMatrices.Add(WorldToMeshMatrices[a_IsVertexAInside ? a_IndexA : a_IndexB]);
            return base.CutEdge(a_RelativeVertexLocationsOffset, a_IndexA, a_IndexB, a_VertexA, a_VertexB, a_IsVertexAInside, a_IntersectionFactorAB);
        }

        protected override void KeepVertices(int a_Offset, List<int> a_Kept)
        {
            base.KeepVertices(a_Offset, a_Kept);
            Keep(BoneWeights, a_Offset, a_Kept);
            Keep(WorldToMeshMatrices, a_Offset, a_Kept);
        }

        protected override void RemoveVertices(int a_Index, int a_Count)
        {
            base.RemoveVertices(a_Index, a_Count);
            BoneWeights.RemoveRange(a_Index, a_Count);
            WorldToMeshMatrices.RemoveRange(a_Index, a_Count);
        }
    }
}
