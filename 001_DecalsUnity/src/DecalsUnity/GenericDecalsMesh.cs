/*
 * Holds the decal geometry of one decals object in parallel lists, one projector after another. A
 * projector owns the vertices and triangle entries from its recorded lower indices up to the next
 * projector's, or to the end of the lists for the last one. Triangle entries are absolute indices
 * into Vertices. Only the last projector grows, through AddTriangles, CutEdge and
 * RemoveUnusedActiveVertices, so earlier ranges stay fixed until RemoveProjector closes a gap and
 * shifts everything after it. Subclasses keep extra per-vertex lists aligned by overriding the
 * vertex hooks.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DecalsUnity
{
    /// <summary>
    /// The geometry of all projectors of one decals instance, projector after projector. The last
    /// projector added is the active one: Add, the cutter and the offset work on it.
    /// </summary>
    public abstract class GenericDecalsMesh
    {
        protected readonly GenericDecals m_Decals;
        internal readonly List<GenericDecalProjector> Projectors = new List<GenericDecalProjector>();
        internal readonly List<Vector3> Vertices = new List<Vector3>();
        internal readonly List<Vector3> Normals = new List<Vector3>();
        internal readonly List<Vector2> UVs = new List<Vector2>();
        internal readonly List<int> Triangles = new List<int>();

        protected GenericDecalsMesh(GenericDecals a_Decals)
        {
            m_Decals = a_Decals;
        }

        internal GenericDecalProjector ActiveProjector
        {
            // Throws ArgumentOutOfRangeException while no projector has been added.
            get { return Projectors[Projectors.Count - 1]; }
        }

        public void AddProjector(GenericDecalProjector a_Projector)
        {
            // Recording the current list ends makes every vertex and triangle added from now on
            // belong to this projector.
            a_Projector.DecalsMeshLowerVertexIndex = Vertices.Count;
            a_Projector.DecalsMeshLowerTriangleIndex = Triangles.Count;
            Projectors.Add(a_Projector);
        }

        /// <summary>
        /// Removes the projector's vertices and triangles; a projector this mesh doesn't hold is
        /// ignored.
        /// </summary>
        public void RemoveProjector(GenericDecalProjector a_Projector)
        {
            int index = Projectors.IndexOf(a_Projector);
            if (index < 0)
            {
                return;
            }
            // Example: P0 owns vertices 0..9 and triangle entries 0..11, and P1 starts at 10 and
            // 12; removing P0 gives counts 10 and 12, and P1 then starts at 0 and 0.
            int vertexCount = UpperVertexIndex(index) - a_Projector.DecalsMeshLowerVertexIndex;
            int triangleCount = UpperTriangleIndex(index) - a_Projector.DecalsMeshLowerTriangleIndex;
            RemoveVertices(a_Projector.DecalsMeshLowerVertexIndex, vertexCount);
            Triangles.RemoveRange(a_Projector.DecalsMeshLowerTriangleIndex, triangleCount);
            // Only later projectors' triangles remain past the removed range, and all of their
            // vertices moved down by vertexCount.
            for (int i = a_Projector.DecalsMeshLowerTriangleIndex; i < Triangles.Count; i++)
            {
                Triangles[i] -= vertexCount;
            }
            Projectors.RemoveAt(index);
            for (int i = index; i < Projectors.Count; i++)
            {
                Projectors[i].DecalsMeshLowerVertexIndex -= vertexCount;
                Projectors[i].DecalsMeshLowerTriangleIndex -= triangleCount;
            }
        }

        internal int UpperVertexIndex(int a_ProjectorIndex)
        {
            return a_ProjectorIndex + 1 < Projectors.Count ? Projectors[a_ProjectorIndex + 1].DecalsMeshLowerVertexIndex : Vertices.Count;
        }

        internal int UpperTriangleIndex(int a_ProjectorIndex)
        {
            return a_ProjectorIndex + 1 < Projectors.Count ? Projectors[a_ProjectorIndex + 1].DecalsMeshLowerTriangleIndex : Triangles.Count;
        }

        /// <summary>
        /// Pushes the active projector's vertices along their normals by its mesh offset.
        /// </summary>
        public void OffsetActiveProjectorVertices()
        {
            GenericDecalProjector projector = ActiveProjector;
            // The loop ends at Vertices.Count because the active projector is last; each call adds
            // the offset again.
            for (int i = projector.DecalsMeshLowerVertexIndex; i < Vertices.Count; i++)
            {
                Vertices[i] += projector.MeshOffset * Normals[i];
            }
        }

        /// <summary>
        /// Adds to the active projector the triangles that face it within its culling angle and
        /// reach into its box, with UVs projected into its rectangle of the atlas. The vertices are
        /// kept in the storage space: a_SourceToStorage brings them there, a_NormalsToStorage their
        /// normals, and the world matrices place the projector.
        /// </summary>
        protected void AddTriangles(Vector3[] a_Vertices, Vector3[] a_Normals, int[] a_Triangles, Matrix4x4 a_SourceToStorage, Matrix4x4 a_NormalsToStorage, Matrix4x4 a_WorldToStorage, Matrix4x4 a_StorageToWorld)
        {
            GenericDecalProjector projector = ActiveProjector;
            // Goes from storage to world, then from world into the projector's unit box; it is
            // stored on the projector for the cutter.
            Matrix4x4 storageToProjector = projector.ProjectorToWorldMatrix.inverse * a_StorageToWorld;
            projector.StorageToProjectorMatrix = storageToProjector;
            // MultiplyVector drops translation, and negating the projection direction gives the
            // way from a surface back toward the projector.
            Vector3 towardsProjector = -a_WorldToStorage.MultiplyVector(projector.Direction);
            UVRectangle rectangle = m_Decals.CurrentUvRectangles[projector.UVRectangleIndex];
            Vector3[] vertices = a_Vertices.Select(v => a_SourceToStorage.MultiplyPoint3x4(v)).ToArray();
            // Maps a source index to its new index, so a vertex shared by kept triangles is stored
            // once per call.
            var added = new Dictionary<int, int>();
            for (int i = 0; i + 2 < a_Triangles.Length; i += 3)
            {
                Vector3 a = vertices[a_Triangles[i]], b = vertices[a_Triangles[i + 1]], c = vertices[a_Triangles[i + 2]];
                // Vector3.Angle works in degrees: with a culling angle of 90, every face not
                // turned away from the projector passes.
                if (Vector3.Angle(towardsProjector, Vector3.Cross(b - a, c - a)) > projector.CullingAngle)
                {
                    continue;
                }
                a = storageToProjector.MultiplyPoint3x4(a);
                b = storageToProjector.MultiplyPoint3x4(b);
                c = storageToProjector.MultiplyPoint3x4(c);
                Vector3 min = Vector3.Min(a, Vector3.Min(b, c)), max = Vector3.Max(a, Vector3.Max(b, c));
                // This tests bounds only, so a triangle whose bounds meet the box is kept even if
                // its surface misses it; the cutter clips later.
                if (min.x > 0.5f || max.x < -0.5f || min.y > 0f || max.y < -1f || min.z > 0.5f || max.z < -0.5f)
                {
                    continue;
                }
                for (int k = i; k < i + 3; k++)
                {
                    int source = a_Triangles[k];
                    int index;
                    if (!added.TryGetValue(source, out index))
                    {
                        index = Vertices.Count;
                        added.Add(source, index);
                        Vector3 p = storageToProjector.MultiplyPoint3x4(vertices[source]);
                        Vertices.Add(vertices[source]);
                        Normals.Add(a_NormalsToStorage.MultiplyVector(a_Normals[source]).normalized);
                        // Box x and z from -0.5..0.5 become 0..1 and then a point in the frame.
                        // For example, p.x 0.25 and p.z -0.5 with lowerLeftUV (0.5, 0) and Size
                        // (0.5, 0.5) give (0.875, 0). Depth along y is not used.
                        UVs.Add(rectangle.lowerLeftUV + Vector2.Scale(new Vector2(p.x + 0.5f, p.z + 0.5f), rectangle.Size));
                        // A subclass appends exactly one entry per call so its lists stay aligned
                        // with Vertices.
                        AddSourceVertex(source);
                    }
                    Triangles.Add(index);
                }
            }
        }

        protected virtual void AddSourceVertex(int a_SourceIndex)
        {
        }

        /// <summary>
        /// The cutter's CutEdgeDelegate: adds the vertex at the factor between A and B.
        /// </summary>
        internal virtual int CutEdge(int a_RelativeVertexLocationsOffset, int a_IndexA, int a_IndexB, Vector3 a_VertexA, Vector3 a_VertexB, bool a_IsVertexAInside, float a_IntersectionFactorAB)
        {
            // A factor of 0 gives vertex A and 1 gives B; the normal is renormalized because
            // blending shortens it.
            Vertices.Add(Vector3.Lerp(a_VertexA, a_VertexB, a_IntersectionFactorAB));
            Normals.Add(Vector3.Lerp(Normals[a_IndexA], Normals[a_IndexB], a_IntersectionFactorAB).normalized);
            UVs.Add(Vector2.Lerp(UVs[a_IndexA], UVs[a_IndexB], a_IntersectionFactorAB));
            return Vertices.Count - 1;
        }

        /// <summary>
        /// Drops the active projector's vertices that no triangle uses any more.
        /// </summary>
        internal void RemoveUnusedActiveVertices()
        {
            GenericDecalProjector projector = ActiveProjector;
            int offset = projector.DecalsMeshLowerVertexIndex;
            var newIndices = new Dictionary<int, int>();
            var kept = new List<int>();
            for (int i = projector.DecalsMeshLowerTriangleIndex; i < Triangles.Count; i++)
            {
                int index;
                if (!newIndices.TryGetValue(Triangles[i], out index))
                {
                    // New indices follow the order of first use: with offset 10, entries 12, 15,
                    // 12, 14 become 10, 11, 10, 12, and kept is 12, 15, 14.
                    index = offset + kept.Count;
                    newIndices.Add(Triangles[i], index);
                    kept.Add(Triangles[i]);
                }
                Triangles[i] = index;
            }
            KeepVertices(offset, kept);
        }

        protected virtual void KeepVertices(int a_Offset, List<int> a_Kept)
        {
            Keep(Vertices, a_Offset, a_Kept);
            Keep(Normals, a_Offset, a_Kept);
            Keep(UVs, a_Offset, a_Kept);
        }

        protected static void Keep<T>(List<T> a_List, int a_Offset, List<int> a_Kept)
        {
            // The values are gathered before the tail is removed, because the kept indices point
            // into the old list.
            List<T> values = a_Kept.Select(i => a_List[i]).ToList();
            // Everything from a_Offset on is replaced, so only the active projector's range may be
            // passed.
            a_List.RemoveRange(a_Offset, a_List.Count - a_Offset);
            a_List.AddRange(values);
        }

        protected virtual void RemoveVertices(int a_Index, int a_Count)
        {
            Vertices.RemoveRange(a_Index, a_Count);
            Normals.RemoveRange(a_Index, a_Count);
            UVs.RemoveRange(a_Index, a_Count);
        }
    }
}
