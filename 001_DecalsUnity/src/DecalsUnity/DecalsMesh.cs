/*
 * Feeds geometry into the shared AddTriangles path, in the space of the owning Decals object's
 * transform. A mesh is added whole and carried from mesh space through world space into decals
 * space. A terrain is first rebuilt as a grid of heightmap samples under the active projector's
 * box. Both overloads fill the active projector, so AddProjector must come first.
 */
using UnityEngine;

namespace DecalsUnity
{
    /// <summary>
    /// Keeps its vertices in the space of its decals instance, where the instance draws them.
    /// </summary>
    public class DecalsMesh : GenericDecalsMesh
    {
        public DecalsMesh(Decals a_Decals) : base(a_Decals)
        {
        }

        public void Add(Mesh a_Mesh, Matrix4x4 a_WorldToMeshMatrix, Matrix4x4 a_MeshToWorldMatrix)
        {
            Matrix4x4 worldToDecals = m_Decals.CachedTransform.worldToLocalMatrix;
            Matrix4x4 decalsToWorld = m_Decals.CachedTransform.localToWorldMatrix;
            // The normal matrix is the transpose of the inverse of worldToDecals * meshToWorld;
            // this holds only if the two given matrices are inverses of each other.
            AddTriangles(a_Mesh.vertices, a_Mesh.normals, a_Mesh.triangles, worldToDecals * a_MeshToWorldMatrix,
                (a_WorldToMeshMatrix * decalsToWorld).transpose, worldToDecals, decalsToWorld);
        }

        /// <summary>
        /// Adds the terrain's surface under the active projector's box, as two triangles per cell
        /// of the heightmap.
        /// </summary>
        public void Add(Terrain a_Terrain, Matrix4x4 a_TerrainToDecalsMatrix)
        {
            Matrix4x4 worldToDecals = m_Decals.CachedTransform.worldToLocalMatrix;
            TerrainData data = a_Terrain.terrainData;
            int last = data.heightmapResolution - 1;
            // GetHeights returns 0..1 fractions, so y keeps the full height; size.x 1000 at
            // resolution 513 gives 512 cells of about 1.95.
            var cell = new Vector3(data.size.x / last, data.size.y, data.size.z / last);
            Matrix4x4 projectorToTerrain = a_TerrainToDecalsMatrix.inverse * worldToDecals * ActiveProjector.ProjectorToWorldMatrix;
            Vector3 min = Vector3.one * float.MaxValue, max = Vector3.one * float.MinValue;
            for (int i = 0; i < 8; i++)
            {
                // Bit 0 of i picks x, bit 1 picks y and bit 2 picks z of a box corner: i = 5 gives
                // (0.5, 0, 0.5).
                Vector3 corner = projectorToTerrain.MultiplyPoint3x4(new Vector3((i & 1) - 0.5f, -((i >> 1) & 1), ((i >> 2) & 1) - 0.5f));
                min = Vector3.Min(min, corner);
                max = Vector3.Max(max, corner);
            }
            // Flooring the minimum and ceiling the maximum take in cells the box only partly
            // touches: min.x 3.2 and max.x 7.1 with cell 2 give samples 1 to 4.
            int x0 = Mathf.Clamp(Mathf.FloorToInt(min.x / cell.x), 0, last), x1 = Mathf.Clamp(Mathf.CeilToInt(max.x / cell.x), 0, last);
            int z0 = Mathf.Clamp(Mathf.FloorToInt(min.z / cell.z), 0, last), z1 = Mathf.Clamp(Mathf.CeilToInt(max.z / cell.z), 0, last);
            int width = x1 - x0 + 1, height = z1 - z0 + 1;
            float[,] heights = data.GetHeights(x0, z0, width, height);
            var vertices = new Vector3[width * height];
            var normals = new Vector3[width * height];
            var triangles = new int[6 * (width - 1) * (height - 1)];
            int t = 0;
            for (int z = 0; z < height; z++)
            {
                for (int x = 0; x < width; x++)
                {
                    int i = z * width + x;
                    vertices[i] = new Vector3((x0 + x) * cell.x, heights[z, x] * cell.y, (z0 + z) * cell.z);
                    int left = Mathf.Max(x - 1, 0), right = Mathf.Min(x + 1, width - 1), back = Mathf.Max(z - 1, 0), front = Mathf.Min(z + 1, height - 1);
                    // Differences of neighbouring heights, spanning two cells inside the grid and
                    // one at its edges, give the normal (-dh/dx, 1, -dh/dz).
                    normals[i] = new Vector3((heights[z, left] - heights[z, right]) * cell.y / ((right - left) * cell.x), 1f,
                        (heights[back, x] - heights[front, x]) * cell.y / ((front - back) * cell.z)).normalized;
                    if (x < width - 1 && z < height - 1)
                    {
                        // The order makes Cross(b - a, c - a) point up, which is the side
                        // AddTriangles compares with the direction toward the projector.
                        triangles[t++] = i;
                        triangles[t++] = i + width;
                        triangles[t++] = i + 1;
                        triangles[t++] = i + width;
                        triangles[t++] = i + width + 1;
                        triangles[t++] = i + 1;
                    }
                }
            }
            AddTriangles(vertices, normals, triangles, a_TerrainToDecalsMatrix, a_TerrainToDecalsMatrix.inverse.transpose,
                worldToDecals, m_Decals.CachedTransform.localToWorldMatrix);
        }
    }
}
