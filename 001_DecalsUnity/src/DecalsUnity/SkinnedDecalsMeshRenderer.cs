/*
 * Hands out the SkinnedMeshRenderer on its own GameObject, looking it up once and caching it in a
 * hidden serialized field.
 */
using UnityEngine;

namespace DecalsUnity
{
    [RequireComponent(typeof(SkinnedMeshRenderer))]
    public class SkinnedDecalsMeshRenderer : MonoBehaviour
    {
        [HideInInspector,SerializeField]
        private SkinnedMeshRenderer m_SkinnedMeshRenderer;
        public SkinnedMeshRenderer SkinnedMeshRenderer
        {
            get
            {
                // Unity's overloaded == also treats a destroyed renderer as null, so the lookup
                // runs again then.
                if (m_SkinnedMeshRenderer == null)
                {
                    m_SkinnedMeshRenderer = this.GetComponent<SkinnedMeshRenderer>();
                }
                return m_SkinnedMeshRenderer;
            }
        }
    }
}
