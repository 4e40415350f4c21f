using UnityEngine;

namespace DecalsUnity
{
    public abstract class GenericDecalProjector
    {
        internal readonly Vector3 Position;
        internal readonly Quaternion Rotation;
        internal readonly Vector3 Scale;
        internal readonly float CullingAngle;
        internal readonly float MeshOffset;
        internal readonly int UVRectangleIndex;

        /// <summary>
        /// Where this projector's vertices and triangle indices start in its decals mesh.
        /// </summary>
        internal int DecalsMeshLowerVertexIndex;
        internal int DecalsMeshLowerTriangleIndex;

        /// <summary>
        /// From the space the decals mesh keeps this projector's vertices in to the projector's box.
        /// </summary>
        internal Matrix4x4 StorageToProjectorMatrix;

        protected GenericDecalProjector(Vector3 a_Position, Quaternion a_Rotation, Vector3 a_Scale, float a_CullingAngle, float a_MeshOffset, int a_UVRectangleIndex, int a_UV2RectangleIndex)
        {
            Position = a_Position;
            Rotation = a_Rotation;
            Scale = a_Scale;
            CullingAngle = a_CullingAngle;
            MeshOffset = a_MeshOffset;
            UVRectangleIndex = a_UVRectangleIndex;
        }

        /// <summary>
        /// The box spans -0.5..0.5 on x and z and -1..0 on y: from its position it reaches Scale.y
        /// deep along the projection direction.
        /// </summary>
        internal Matrix4x4 ProjectorToWorldMatrix
        {
            get { return Matrix4x4.TRS(Position, Rotation, Scale); }
        }

        internal Vector3 Direction
        {
            get { return Rotation * Vector3.down; }
        }
    }
}
