/*
 * Holds a game object together with a float time value.
 */
using UnityEngine;

public struct GilzaInfo
{
    public GameObject Gilza
    {
        get;
        set;
    }
    public float TimeSinceStart
    {
        get;
        set;
    }
}
