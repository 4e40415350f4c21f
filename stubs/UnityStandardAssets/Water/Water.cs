// Stand-in for Unity Standard Assets' Water (not available here): holds its rendering mode.
using UnityEngine;

namespace UnityStandardAssets.Water
{
    public class Water : MonoBehaviour
    {
        public enum WaterMode { Simple = 0, Refractive = 2 }

        public WaterMode waterMode = WaterMode.Refractive;
    }
}
