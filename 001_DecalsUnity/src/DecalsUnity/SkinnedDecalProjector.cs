using UnityEngine;

namespace DecalsUnity
{
    public class SkinnedDecalProjector : GenericDecalProjector
    {
        /// <summary>
        /// The skin of the mesh the projector was added on; its decal is drawn with it.
        /// </summary>
        internal Transform[] Bones;
        internal Matrix4x4[] BindPoses;
        internal SkinQuality Quality;

        public SkinnedDecalProjector(Vector3 a_Position, Quaternion a_Rotation, Vector3 a_Scale, float a_CullingAngle, float a_MeshOffset, int a_UVRectangleIndex, int a_UV2RectangleIndex)
            : base(a_Position, a_Rotation, a_Scale, a_CullingAngle, a_MeshOffset, a_UVRectangleIndex, a_UV2RectangleIndex)
        {
        }
    }
}
