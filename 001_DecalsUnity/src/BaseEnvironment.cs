/*
 * Stores the ballistic and camera settings of a shot environment as plain fields and properties.
 * Setting Alt also recomputes Bar, which has no setter of its own. DeepClone gives an independent
 * copy.
 */
using UnityEngine;

public class BaseEnvironment : IShotEnvironment
{
    private double _bar = 1000.0483220000001;
    private double _psi = 55;
    private double _speedWind;
    private double _targetAngle;
    private double _temp = 15;
    private double _alt = 750.1;
    private int _time = 12;

    public double Alt
    {
        get { return _alt; }
        set
        {
            _alt = value;
            // Bar is Alt scaled by 1013.2472/760, so an Alt of 750.1 gives about 1000.048, the
            // starting value of _bar.
            _bar = (_alt)*1013.2472/760d;
        }
    }


    public double SpeedWind
    {
        get { return _speedWind; }
        set { _speedWind = value; }
    }

    public double Bar
    {
        get { return _bar; }
    }

    public double Psi
    {
        get { return _psi; }
        set { _psi = value; }
    }

    public double TargetAngle
    {
        get { return _targetAngle; }
        set { _targetAngle = value; }
    }

    public double Temp
    {
        get { return _temp; }
        set { _temp = value; }
    }

    public float MaxUpCameraDegress { get; set; }

    public float MaxDownCameraDegress { get; set; }

    public float MaxLeftCameraDegress { get; set; }

    public float MaxRigthCameraDegress { get; set; }
    public Vector3 MainCameraDirection { get; set; }

    public IShotEnvironment DeepClone()
    {
        // MemberwiseClone is a shallow copy. Every field here is a value type (double, int, float,
        // Vector3), so the clone shares no state with the original.
        return (IShotEnvironment) this.MemberwiseClone();
    }

    public Vector3 SpeedWindVector { get; set; }

    public int Time
    {
        get { return _time; }
        set { _time = value; }
    }
}
