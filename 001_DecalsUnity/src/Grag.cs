/*
 * Plain value pair holding a speed and a drag as doubles.
 */
using UnityEngine;

public struct Grag
{
    public double speed;
    public double drag;
}
