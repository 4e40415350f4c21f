/*
 * Runs the generic box cut on a DecalsMesh, using the mesh's own CutEdge to make new vertices.
 */
namespace DecalsUnity
{
    public class DecalsMeshCutter : GenericDecalsMeshCutter
    {
        public void CutDecalsPlanes(DecalsMesh a_DecalsMesh)
        {
            CutDecalsPlanes(a_DecalsMesh, a_DecalsMesh.CutEdge);
        }
    }
}
