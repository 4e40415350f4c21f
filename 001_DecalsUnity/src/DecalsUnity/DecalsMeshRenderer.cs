/*
 * Marks the child object that Decals draws into and requires a MeshFilter and a MeshRenderer on
 * it. The MeshFilter is looked up on first access, then kept in a hidden serialized field.
 */
using UnityEngine;

namespace DecalsUnity
{
    [RequireComponent(typeof(MeshFilter))]
    [RequireComponent(typeof(MeshRenderer))]
    public class DecalsMeshRenderer : MonoBehaviour
    {
        [HideInInspector,SerializeField]
        private MeshFilter m_MeshFilter;
        public MeshFilter MeshFilter
        {
            get
            {
                if (m_MeshFilter == null)
                {
                    m_MeshFilter = this.GetComponent<MeshFilter>();
                }
                return m_MeshFilter;
            }
        }
    }
}
