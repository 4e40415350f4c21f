/*
 * Vector3 helpers that reflect a vector across a plane through the origin and compare vectors axis
 * by axis within tolerance.
 */
using UnityEngine;

namespace DecalsUnity
{
    static class Vector3Extension
    {
        /// <summary>
        /// Computes v - 2(v·n)/|n|² · n, so the normal need not be unit length; e.g. v=(1,2,0),
        /// n=(0,2,0): dot=4, d=-2, result (1,-2,0).
        /// </summary>
        public static Vector3 MirrorAtPlane(this Vector3 a_Vector, Vector3 a_PlaneNormal)
        {
            Vector3 result;
            float dot = Vector3.Dot(a_Vector, a_PlaneNormal);
            // A vector lying in the plane is returned unchanged; this branch also catches a zero
            // normal before it is divided by.
            if (Mathf.Approximately(dot, 0f))
            {
                result = a_Vector;
            }
            else
            {
                float normalSqrMagnitude = Vector3.SqrMagnitude(a_PlaneNormal);
                float d = -2f * dot / normalSqrMagnitude;
                result = a_Vector + d * a_PlaneNormal;
            }
            return result;
        }

        /// <summary>
        /// True only if all three components pass Mathf.Approximately.
        /// </summary>
        public static bool Approximately(Vector3 a_Vector1, Vector3 a_Vector2)
        {
            return Mathf.Approximately(a_Vector1.x, a_Vector2.x)
                && Mathf.Approximately(a_Vector1.y, a_Vector2.y)
                && Mathf.Approximately(a_Vector1.z, a_Vector2.z);
        }

        /// <summary>
        /// Same per-axis test, but through MathfExtension.Approximately with the caller's absolute
        /// and relative tolerances.
        /// </summary>
        public static bool Approximately(Vector3 a_Vector1, Vector3 a_Vector2, float a_MaximumAbsoluteError, float a_MaximumRelativeError)
        {
            return MathfExtension.Approximately(a_Vector1.x, a_Vector2.x, a_MaximumAbsoluteError, a_MaximumRelativeError)
                && MathfExtension.Approximately(a_Vector1.y, a_Vector2.y, a_MaximumAbsoluteError, a_MaximumRelativeError)
                && MathfExtension.Approximately(a_Vector1.z, a_Vector2.z, a_MaximumAbsoluteError, a_MaximumRelativeError);
        }
    }
}
