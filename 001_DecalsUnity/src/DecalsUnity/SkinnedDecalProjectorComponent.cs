/*
 * A MonoBehaviour that has no members of its own.
 */
using UnityEngine;

namespace DecalsUnity
{
    public class SkinnedDecalProjectorComponent : MonoBehaviour
    {
    }
}
