/*
 * A MonoBehaviour with no fields or methods of its own.
 */
using UnityEngine;

namespace DecalsUnity
{
    public class DecalProjectorComponent : MonoBehaviour
    {
    }
}
