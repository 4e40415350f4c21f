/*
 * Cuts a skinned decals mesh's planes along the cut edge that the mesh itself carries.
 */
namespace DecalsUnity
{
    public class SkinnedDecalsMeshCutter : GenericDecalsMeshCutter
    {
        public void CutDecalsPlanes(SkinnedDecalsMesh a_DecalsMesh)
        {
            CutDecalsPlanes(a_DecalsMesh, a_DecalsMesh.CutEdge);
        }
    }
}
