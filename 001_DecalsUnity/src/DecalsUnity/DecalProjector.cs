/*
 * A concrete projector with no members of its own, so a GenericDecalProjector can be created; all
 * its arguments go to the base constructor.
 */
using UnityEngine;

namespace DecalsUnity
{
    public class DecalProjector : GenericDecalProjector
    {
        public DecalProjector(Vector3 a_Position, Quaternion a_Rotation, Vector3 a_Scale, float a_CullingAngle, float a_MeshOffset, int a_UVRectangleIndex, int a_UV2RectangleIndex)
            : base(a_Position, a_Rotation, a_Scale, a_CullingAngle, a_MeshOffset, a_UVRectangleIndex, a_UV2RectangleIndex)
        {
        }
    }
}
