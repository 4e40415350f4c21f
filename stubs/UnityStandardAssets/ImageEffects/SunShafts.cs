// Stand-in for Unity Standard Assets' SunShafts image effect (not available here): holds the sun it streams from.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class SunShafts : MonoBehaviour
    {
        public Transform sunTransform;
    }
}
