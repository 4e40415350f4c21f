/*
 * Declares an empty Unity component with no fields or methods of its own.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class T4MPartSC : MonoBehaviour
{
}
