/*
 * Clips a projector's triangles against its box in the manner of Sutherland–Hodgman polygon
 * clipping. Each plane sorts the active vertices by signed distance, rebuilds every triangle as
 * the polygon on the inside and fans it back into triangles. That output becomes the input for the
 * next plane.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DecalsUnity
{
    public abstract class GenericDecalsMeshCutter
    {
        /// <summary>
        /// The six planes of a projector's box (-0.5..0.5 on x and z, -1..0 on y) in its own
        /// space: a point p is inside a plane where Dot(plane.xyz, p) + plane.w is positive.
        /// </summary>
        private static readonly Vector4[] s_Planes =
        {
            new Vector4(1f, 0f, 0f, 0.5f), new Vector4(-1f, 0f, 0f, 0.5f),
            new Vector4(0f, 1f, 0f, 1f), new Vector4(0f, -1f, 0f, 0f),
            new Vector4(0f, 0f, 1f, 0.5f), new Vector4(0f, 0f, -1f, 0.5f)
        };
        /// <summary>
        /// Vertices within this distance of a plane count as on it; they are kept, and an edge that
        /// ends at one makes no new vertex.
        /// </summary>
        private const float c_OnPlaneDistance = 0.00001f;

        /// <summary>
        /// Clips the active projector's triangles to each plane of its box in turn: a triangle
        /// across a plane keeps its inside part, new vertices coming from a_CutEdge (once per edge,
        /// so neighbouring triangles share them). Vertices left unused are dropped at the end.
        /// </summary>
        internal void CutDecalsPlanes(GenericDecalsMesh a_DecalsMesh, CutEdgeDelegate a_CutEdge)
        {
            GenericDecalProjector projector = a_DecalsMesh.ActiveProjector;
            int offset = projector.DecalsMeshLowerVertexIndex;
            int firstTriangle = projector.DecalsMeshLowerTriangleIndex;
            List<Vector3> vertices = a_DecalsMesh.Vertices;
            List<int> triangles = a_DecalsMesh.Triangles;
            foreach (Vector4 plane in s_Planes)
            {
                var distances = new List<float>();
                var locations = new List<RelativeVertexLocation>();
                // Recomputed for each plane over the whole active range, including vertices the
                // previous plane made; vertices made during this pass are only read in the next.
                for (int i = offset; i < vertices.Count; i++)
                {
                    Vector3 p = projector.StorageToProjectorMatrix.MultiplyPoint3x4(vertices[i]);
                    // Example: plane (1, 0, 0, 0.5) at p.x -0.7 gives -0.2, which is Outside.
                    float distance = plane.x * p.x + plane.y * p.y + plane.z * p.z + plane.w;
                    distances.Add(distance);
                    locations.Add(distance > c_OnPlaneDistance ? RelativeVertexLocation.Inside
                        : distance < -c_OnPlaneDistance ? RelativeVertexLocation.Outside : RelativeVertexLocation.OnPlane);
                }
                var cutEdges = new Dictionary<long, int>();
                var cut = new List<int>();
                var polygon = new List<int>();
                for (int t = firstTriangle; t < triangles.Count; t += 3)
                {
                    polygon.Clear();
                    for (int k = 0; k < 3; k++)
                    {
                        int a = triangles[t + k], b = triangles[t + (k + 1) % 3];
                        RelativeVertexLocation locationA = locations[a - offset], locationB = locations[b - offset];
                        if (locationA != RelativeVertexLocation.Outside)
                        {
                            polygon.Add(a);
                        }
                        // An edge is cut only when one end is strictly inside and the other
                        // strictly outside.
                        if (locationA != RelativeVertexLocation.OnPlane && locationB != RelativeVertexLocation.OnPlane && locationA != locationB)
                        {
                            int lower = Mathf.Min(a, b), upper = Mathf.Max(a, b);
                            // Ordering the ends lets both triangles on an edge find the same key;
                            // the uint cast keeps the upper index from sign-extending over the
                            // high bits.
                            long key = ((long)lower << 32) | (uint)upper;
                            int index;
                            if (!cutEdges.TryGetValue(key, out index))
                            {
                                float distanceLower = distances[lower - offset], distanceUpper = distances[upper - offset];
                                // The factor runs from lower to upper, so distances 0.3 and -0.1
                                // give 0.3 / 0.4 = 0.75. Opposite signs keep the denominator
                                // nonzero and the factor between 0 and 1.
                                index = a_CutEdge(offset, lower, upper, vertices[lower], vertices[upper],
                                    locations[lower - offset] == RelativeVertexLocation.Inside, distanceLower / (distanceLower - distanceUpper));
                                cutEdges.Add(key, index);
                            }
                            polygon.Add(index);
                        }
                    }
                    // Clipping a triangle by one plane leaves at most four points, which fan into
                    // one or two triangles; fewer than three points drops the triangle.
                    for (int k = 1; k + 1 < polygon.Count; k++)
                    {
                        cut.Add(polygon[0]);
                        cut.Add(polygon[k]);
                        cut.Add(polygon[k + 1]);
                    }
                }
                triangles.RemoveRange(firstTriangle, triangles.Count - firstTriangle);
                triangles.AddRange(cut);
            }
            a_DecalsMesh.RemoveUnusedActiveVertices();
        }
    }
}
