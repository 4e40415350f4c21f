using UnityEngine;

namespace DecalsUnity
{
    /// <summary>
    /// Draws a DecalsMesh: its geometry goes into the mesh of one child object, whose renderer
    /// component a subclass may choose.
    /// </summary>
    public class Decals : GenericDecals
    {
        private DecalsMeshRenderer m_DecalsMeshRenderer;

        protected virtual DecalsMeshRenderer AddDecalsMeshRendererComponentToGameObject(GameObject a_GameObject)
        {
            return a_GameObject.AddComponent<DecalsMeshRenderer>();
        }

        public void UpdateDecalsMeshes(DecalsMesh a_DecalsMesh)
        {
            if (m_DecalsMeshRenderer == null)
            {
                m_DecalsMeshRenderer = AddDecalsMeshRendererComponentToGameObject(CreateChild("Decals Mesh Renderer"));
            }
            Mesh mesh = m_DecalsMeshRenderer.MeshFilter.mesh;
            mesh.Clear();
            mesh.vertices = a_DecalsMesh.Vertices.ToArray();
            mesh.normals = a_DecalsMesh.Normals.ToArray();
            mesh.uv = a_DecalsMesh.UVs.ToArray();
            mesh.triangles = a_DecalsMesh.Triangles.ToArray();
            mesh.RecalculateBounds();
        }
    }
}
