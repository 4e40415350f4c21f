/*
 * Rebuilds every skinned renderer from a SkinnedDecalsMesh in one call. Projectors are grouped by
 * bone arrays that are equal element by element, in order of first appearance. Group s is written
 * to renderer s, which is created when missing; surplus renderers are destroyed. Each group's mesh
 * is assembled from its projectors' ranges, with vertices and normals carried back through their
 * stored per-vertex matrices. Bones, bind poses and quality are taken from the group's first
 * projector.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DecalsUnity
{
    /// <summary>
    /// Draws a SkinnedDecalsMesh: the projectors on one skin (the same bones) share the mesh of one
    /// child object, its vertices brought back into the space of the mesh they were cut from and
    /// skinned by those bones with that mesh's bind poses.
    /// </summary>
    public class SkinnedDecals : GenericDecals
    {
        /// <summary>
        /// Index s holds the renderer for the s-th group, and entries are reused by position across
        /// calls.
        /// </summary>
        private readonly List<SkinnedDecalsMeshRenderer> m_SkinnedDecalsMeshRenderers = new List<SkinnedDecalsMeshRenderer>();

        protected virtual SkinnedDecalsMeshRenderer AddSkinnedDecalsMeshRendererComponentToGameObject(GameObject a_GameObject)
        {
            return a_GameObject.AddComponent<SkinnedDecalsMeshRenderer>();
        }

        public void UpdateDecalsMeshes(SkinnedDecalsMesh a_DecalsMesh)
        {
            var skins = new List<List<int>>();
            for (int i = 0; i < a_DecalsMesh.Projectors.Count; i++)
            {
                Transform[] bones = ((SkinnedDecalProjector)a_DecalsMesh.Projectors[i]).Bones;
                // Compares each bone array with the first projector of each existing group,
                // element by element.
                List<int> skin = skins.Find(s => ((SkinnedDecalProjector)a_DecalsMesh.Projectors[s[0]]).Bones.SequenceEqual(bones));
                if (skin == null)
                {
                    skins.Add(skin = new List<int>());
                }
                skin.Add(i);
            }
            for (int s = 0; s < skins.Count; s++)
            {
                // s grows by one each pass, so s equal to Count means exactly one renderer is
                // missing.
                if (s == m_SkinnedDecalsMeshRenderers.Count)
                {
                    m_SkinnedDecalsMeshRenderers.Add(AddSkinnedDecalsMeshRendererComponentToGameObject(CreateChild("Skinned Decals Mesh Renderer")));
                }
                var vertices = new List<Vector3>();
                var normals = new List<Vector3>();
                var uvs = new List<Vector2>();
                var boneWeights = new List<BoneWeight>();
                var triangles = new List<int>();
                foreach (int i in skins[s])
                {
                    int lower = a_DecalsMesh.Projectors[i].DecalsMeshLowerVertexIndex, count = a_DecalsMesh.UpperVertexIndex(i) - lower;
                    for (int t = a_DecalsMesh.Projectors[i].DecalsMeshLowerTriangleIndex; t < a_DecalsMesh.UpperTriangleIndex(i); t++)
                    {
                        // Rebases indices from the projector's range to the combined mesh: with
                        // lower 40 and 12 vertices already gathered, index 43 becomes 15.
                        // vertices.Count is read here, so this loop must run before the vertex
                        // loop.
                        triangles.Add(a_DecalsMesh.Triangles[t] - lower + vertices.Count);
                    }
                    for (int v = lower; v < lower + count; v++)
                    {
                        // Each vertex has its own matrix back into the space of the mesh it was
                        // cut from.
                        vertices.Add(a_DecalsMesh.WorldToMeshMatrices[v].MultiplyPoint3x4(a_DecalsMesh.Vertices[v]));
                        normals.Add(a_DecalsMesh.WorldToMeshMatrices[v].MultiplyVector(a_DecalsMesh.Normals[v]).normalized);
                    }
                    uvs.AddRange(a_DecalsMesh.UVs.GetRange(lower, count));
                    boneWeights.AddRange(a_DecalsMesh.BoneWeights.GetRange(lower, count));
                }
                var projector = (SkinnedDecalProjector)a_DecalsMesh.Projectors[skins[s][0]];
                SkinnedMeshRenderer skinnedMeshRenderer = m_SkinnedDecalsMeshRenderers[s].SkinnedMeshRenderer;
                Mesh mesh = skinnedMeshRenderer.sharedMesh ?? new Mesh();
                // Clearing first lets a shorter vertex array be set while the old triangles still
                // refer to higher indices.
                mesh.Clear();
                mesh.vertices = vertices.ToArray();
                mesh.normals = normals.ToArray();
                mesh.uv = uvs.ToArray();
                mesh.boneWeights = boneWeights.ToArray();
                mesh.bindposes = projector.BindPoses;
                mesh.triangles = triangles.ToArray();
                mesh.RecalculateBounds();
                skinnedMeshRenderer.sharedMesh = mesh;
                skinnedMeshRenderer.bones = projector.Bones;
                skinnedMeshRenderer.quality = projector.Quality;
            }
            // A skin whose projectors have all been removed loses its renderer.
            while (m_SkinnedDecalsMeshRenderers.Count > skins.Count)
            {
                // Unity defers Destroy, while the list entry goes at once; removing at skins.Count
                // removes the surplus entries from the end.
                Destroy(m_SkinnedDecalsMeshRenderers[skins.Count].gameObject);
                m_SkinnedDecalsMeshRenderers.RemoveAt(skins.Count);
            }
        }
    }
}
