/*
 * Computes per-vertex tangents from the mesh's positions, normals, UVs and triangles, then writes
 * them back to the mesh. Each triangle's UV-space directions are summed onto its three vertices.
 * Each sum is then made perpendicular to the normal and given a handedness sign in w. The method
 * has no access modifier, so it is private and only callable inside this class.
 */
using UnityEngine;

public static class MeshExtensions {
    static void TangentSolver(this Mesh theMesh)
    {
        int vertexCount = theMesh.vertexCount;
        Vector3[] vertices = theMesh.vertices;
        Vector3[] normals = theMesh.normals;
        Vector2[] uv = theMesh.uv;
        int[] triangles = theMesh.triangles;
        int triangleCount = triangles.Length / 3;
        Vector4[] tangents = new Vector4[vertexCount];
        Vector3[] tan1 = new Vector3[vertexCount];
        Vector3[] tan2 = new Vector3[vertexCount];
        int triIndex = 0;
        for (int i = 0; i < triangleCount; i++)
        {
            int i1 = triangles[triIndex];
            int i2 = triangles[triIndex + 1];
            int i3 = triangles[triIndex + 2];
            Vector3 v1 = vertices[i1];
            Vector3 v2 = vertices[i2];
            Vector3 v3 = vertices[i3];
            Vector2 w1 = uv[i1];
            Vector2 w2 = uv[i2];
            Vector2 w3 = uv[i3];
            float x1 = v2.x - v1.x;
            float x2 = v3.x - v1.x;
            float y1 = v2.y - v1.y;
            float y2 = v3.y - v1.y;
            float z1 = v2.z - v1.z;
            float z2 = v3.z - v1.z;
            float s1 = w2.x - w1.x;
            float s2 = w3.x - w1.x;
            float t1 = w2.y - w1.y;
            float t2 = w3.y - w1.y;
            // r is the reciprocal of the UV determinant. With s1=1, t1=0, s2=0, t2=1, r=1, sdir
            // equals the first edge and tdir the second. Collinear UVs make the determinant zero,
            // which makes r and that triangle's contributions non-finite.
            float r = 1f / ((s1 * t2) - (s2 * t1));
            Vector3 sdir = new Vector3(((t2 * x1) - (t1 * x2)) * r, ((t2 * y1) - (t1 * y2)) * r, ((t2 * z1) - (t1 * z2)) * r);
            Vector3 tdir = new Vector3(((s1 * x2) - (s2 * x1)) * r, ((s1 * y2) - (s2 * y1)) * r, ((s1 * z2) - (s2 * z1)) * r);
            // Shared vertices accumulate contributions from every triangle that uses them.
            tan1[i1] += sdir;
            tan1[i2] += sdir;
            tan1[i3] += sdir;
            tan2[i1] += tdir;
            tan2[i2] += tdir;
            tan2[i3] += tdir;
            triIndex += 3;
        }
        for (int j = 0; j < vertexCount; j++)
        {
            Vector3 normal = normals[j];
            Vector3 tangent = tan1[j];
            // Normalizes the normal and turns the tangent into a unit vector perpendicular to it.
            Vector3.OrthoNormalize(ref normal, ref tangent);
            tangents[j].x = tangent.x;
            tangents[j].y = tangent.y;
            tangents[j].z = tangent.z;
            // w is -1 when normal × tangent points away from the summed t direction, which is the
            // case for mirrored UVs.
            tangents[j].w = (Vector3.Dot(Vector3.Cross(normal, tangent), tan2[j]) < 0f) ? -1f : 1f;
        }
        theMesh.tangents = tangents;
    }
}
