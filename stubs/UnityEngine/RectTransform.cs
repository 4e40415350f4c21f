// Stand-in for UnityEngine.RectTransform (Unity engine, not available here).
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        /// <summary>
        /// Unlike Unity, anchors are ignored: this is just localPosition.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Vector3 anchoredPosition3D
        {
            get { return localPosition; }
            set { localPosition = value; }
        }
    }
}
