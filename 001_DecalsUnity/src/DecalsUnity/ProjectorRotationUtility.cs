using UnityEngine;

namespace DecalsUnity
{
    public static class ProjectorRotationUtility
    {
        /// <summary>
        /// A projector projects along its local -y axis. The rotation looks along the forward
        /// direction and tips the projector so that this axis points along it.
        /// </summary>
        public static Quaternion ProjectorRotation(Vector3 a_Forward, Vector3 a_Up)
        {
            return Quaternion.LookRotation(a_Forward, a_Up) * Quaternion.Euler(-90f, 0f, 0f);
        }
    }
}
