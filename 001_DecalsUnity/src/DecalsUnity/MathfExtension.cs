using UnityEngine;

namespace DecalsUnity
{
    static class MathfExtension
    {
        /// <summary>
        /// True when the values differ by at most the absolute error, or by at most the relative
        /// error times the larger of the two magnitudes.
        /// </summary>
        public static bool Approximately(float a_Value1, float a_Value2, float a_MaximumAbsoluteError, float a_MaximumRelativeError)
        {
            float difference = Mathf.Abs(a_Value1 - a_Value2);
            return difference <= a_MaximumAbsoluteError
                || difference <= a_MaximumRelativeError * Mathf.Max(Mathf.Abs(a_Value1), Mathf.Abs(a_Value2));
        }
    }
}
