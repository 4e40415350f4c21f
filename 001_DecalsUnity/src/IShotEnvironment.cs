/*
 * Shot conditions: wind as a speed and as a vector, Alt, a read-only Bar, Psi, TargetAngle, Temp,
 * camera angle limits in four directions, the main camera direction and an int Time, plus a
 * DeepClone method.
 */
using UnityEngine;

public interface IShotEnvironment
{
    public double SpeedWind { get; set; }
    public Vector3 SpeedWindVector { get; set; }
    public double Alt { get; set; }
    public double Bar { get; }
    public double Psi { get; set; }
    public double TargetAngle { get; set; }
    public double Temp { get; set; }
    public float MaxUpCameraDegress { get; set; }
    public float MaxDownCameraDegress { get; set; }
    public float MaxLeftCameraDegress { get; set; }
    public float MaxRigthCameraDegress { get; set; }
    public Vector3 MainCameraDirection { get; set; }
    public int Time { get; set; }

    IShotEnvironment DeepClone();
}
