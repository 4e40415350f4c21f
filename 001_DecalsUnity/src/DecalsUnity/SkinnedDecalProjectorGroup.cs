/*
 * A MonoBehaviour with no fields or methods declared.
 */
using UnityEngine;

namespace DecalsUnity
{
    public class SkinnedDecalProjectorGroup : MonoBehaviour
    {
    }
}
