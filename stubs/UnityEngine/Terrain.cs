// Stand-in for UnityEngine.Terrain, TerrainData and TerrainCollider (Unity engine, not available
// here): a height field that rays are cast against.
namespace UnityEngine
{
    public sealed class Terrain : Behaviour
    {
        public TerrainData terrainData;
        public float basemapDistance = 1000f;
        public bool drawTreesAndFoliage = true;
        public float detailObjectDistance = 80f;
        public float treeDistance = 5000f;

        public float SampleHeight(Vector3 worldPosition)
        {
            var local = worldPosition - transform.position;
            return terrainData.GetInterpolatedHeight(local.x / terrainData.size.x, local.z / terrainData.size.z);
        }
    }

    public sealed class TerrainData : Object
    {
        float[,] m_Heights = new float[2, 2];

        /// <summary>The terrain's extent in metres: x, the highest height (y) and z.</summary>
        public Vector3 size = new Vector3(100f, 100f, 100f);

        /// <summary>
        /// SetHeights ignores its offsets and replaces the whole heightmap, so this follows the
        /// last array passed in. Unity writes the block at xBase, yBase into a heightmap whose
        /// resolution is set on its own.
        /// </summary>
        public int heightmapResolution { get { return m_Heights.GetLength(0); } }

        /// <summary>Heights are 0..1 of size.y, indexed [z, x] as Unity's.</summary>
        public void SetHeights(int xBase, int yBase, float[,] heights) { m_Heights = (float[,])heights.Clone(); }
        public float[,] GetHeights(int xBase, int yBase, int width, int height)
        {
            var r = new float[height, width];
            for (int z = 0; z < height; z++)
                for (int x = 0; x < width; x++) r[z, x] = m_Heights[yBase + z, xBase + x];
            return r;
        }

        /// <summary>The height in metres at normalized coordinates (0..1), bilinear between samples.</summary>
        public float GetInterpolatedHeight(float x, float y)
        {
            int n = heightmapResolution - 1;
            float fx = Mathf.Clamp01(x) * n, fz = Mathf.Clamp01(y) * n;
            int x0 = Mathf.Min((int)fx, n - 1), z0 = Mathf.Min((int)fz, n - 1);
            float tx = fx - x0, tz = fz - z0;
            float h = Mathf.Lerp(Mathf.Lerp(m_Heights[z0, x0], m_Heights[z0, x0 + 1], tx), Mathf.Lerp(m_Heights[z0 + 1, x0], m_Heights[z0 + 1, x0 + 1], tx), tz);
            return h * size.y;
        }
    }

    public sealed class TerrainCollider : Collider
    {
        public TerrainData terrainData;

        /// <summary>Marches along the ray over the terrain's extent and refines the crossing.</summary>
        internal override bool Cast(Ray ray, float radius, float maxDistance, out RaycastHit hit)
        {
            hit = new RaycastHit();
            if (terrainData == null) return false;
            var origin = transform.position;
            float Above(float t)
            {
                var p = ray.GetPoint(t) - origin;
                return p.y - terrainData.GetInterpolatedHeight(p.x / terrainData.size.x, p.z / terrainData.size.z) - radius;
            }
            bool Inside(float t)
            {
                var p = ray.GetPoint(t) - origin;
                return p.x >= 0f && p.z >= 0f && p.x <= terrainData.size.x && p.z <= terrainData.size.z;
            }
            float cell = Mathf.Min(terrainData.size.x, terrainData.size.z) / Mathf.Max(1, terrainData.heightmapResolution - 1);
            float step = Mathf.Max(0.01f, cell * 0.25f);
            float end = Mathf.Min(maxDistance, 100000f);
            float prev = 0f;
            bool prevIn = Inside(0f);
            for (float t = step; t <= end + step; t += step)
            {
                float cur = Mathf.Min(t, end);
                bool curIn = Inside(cur);
                if (prevIn && curIn && Above(prev) >= 0f && Above(cur) < 0f)
                {
                    float a = prev, b = cur;
                    for (int i = 0; i < 30; i++) { float m = (a + b) * 0.5f; if (Above(m) >= 0f) a = m; else b = m; }
                    var p = ray.GetPoint(b);
                    hit = new RaycastHit { point = p, normal = Normal(p - origin, cell), distance = b };
                    return true;
                }
                prev = cur;
                prevIn = curIn;
                if (cur >= end) break;
            }
            return false;
        }

        Vector3 Normal(Vector3 local, float e)
        {
            float H(float x, float z) { return terrainData.GetInterpolatedHeight(x / terrainData.size.x, z / terrainData.size.z); }
            float dx = H(local.x + e, local.z) - H(local.x - e, local.z);
            float dz = H(local.x, local.z + e) - H(local.x, local.z - e);
            return new Vector3(-dx, 2f * e, -dz).normalized;
        }
    }
}
