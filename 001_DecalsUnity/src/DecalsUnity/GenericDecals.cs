/*
 * Base behaviour for a decals object. It holds the atlas frames that projectors index into,
 * fetches its Transform once and reuses it, and creates named child objects under itself; the
 * subclasses put their renderers on these children.
 */
using UnityEngine;

namespace DecalsUnity
{
    public abstract class GenericDecals : MonoBehaviour
    {
        /// <summary>
        /// The frames of the decals' texture atlas; a projector picks one by index.
        /// </summary>
        [SerializeField]
        private UVRectangle[] m_UvRectangles = new UVRectangle[0];
        private Transform m_CachedTransform;

        public UVRectangle[] CurrentUvRectangles
        {
            get { return m_UvRectangles; }
        }

        public Transform CachedTransform
        {
            get
            {
                if (m_CachedTransform == null)
                {
                    m_CachedTransform = transform;
                }
                return m_CachedTransform;
            }
        }

        protected GameObject CreateChild(string a_Name)
        {
            var child = new GameObject(a_Name);
            // With false the child keeps an identity local transform, so it sits exactly at the
            // decals object.
            child.transform.SetParent(CachedTransform, false);
            return child;
        }
    }
}
