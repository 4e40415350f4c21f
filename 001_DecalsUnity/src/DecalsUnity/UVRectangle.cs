/*
 * Serializable named rectangle in UV space, kept as lower-left and upper-right corners, with a
 * derived size and a copy constructor.
 */
using UnityEngine;

namespace DecalsUnity
{

    [System.Serializable]
    public class UVRectangle
    {
        public string name = "UVRectangle";
        public Vector2 lowerLeftUV = Vector2.zero;
        /// <summary>
        /// Vector3.one converts implicitly to Vector2 (1,1), so the default is the unit square.
        /// </summary>
        public Vector2 upperRightUV = Vector3.one;

        /// <summary>
        /// Corner difference, e.g. (0.25,0.5) to (0.75,1) gives (0.5,0.5); negative if corners are
        /// swapped.
        /// </summary>
        public Vector2 Size
        {
            get
            {
                return this.upperRightUV - this.lowerLeftUV;
            }
        }

        public UVRectangle()
        {
            this.name = "UVRectangle";
            this.lowerLeftUV = Vector2.zero;
            this.upperRightUV = Vector2.one;
        }

        public UVRectangle(UVRectangle a_Other)
        {
            // A null source keeps the field defaults: name "UVRectangle" and the unit square.
            if (a_Other == null)
            {
                return;
            }
            this.name = a_Other.name;
            this.lowerLeftUV = a_Other.lowerLeftUV;
            this.upperRightUV = a_Other.upperRightUV;
        }

        public override string ToString()
        {
            return name;
        }
    }
}
