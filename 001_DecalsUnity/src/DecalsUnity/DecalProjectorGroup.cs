/*
 * A MonoBehaviour that declares no fields or methods here.
 */
using UnityEngine;

namespace DecalsUnity
{
    public class DecalProjectorGroup : MonoBehaviour
    {
    }
}
