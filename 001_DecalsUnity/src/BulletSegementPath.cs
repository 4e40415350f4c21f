/*
 * One sample of a bullet's path: a position plus ballistic values for that point. RifleBase.Shot
 * stores arrays of these in LastShoting. Arcade shots fill only Point and Time and leave the other
 * fields at defaults. FillVerticalCorrectionMap reads VClick from DropDownTable entries of this
 * type.
 */
using UnityEngine;
using System;

[Serializable]
public class BulletSegementPath
{
    public bool IsAudio { get; set; }

    public Vector3 Point { get; set; }

    public float localTime { get; set; }

    public double Speed { get; set; }

    public TimeSpan Time { get; set; }

    public double Energy { get; set; }

    public double VMil { get; set; }

    public double HMil { get; set; }

    public float Distance { get; set; }

    public double DistancAccurate { get; set; }

    public double Drop { get; set; }

    public int VClick { get; set; }

    public int HClick { get; set; }

    public double HorizontalOffset { get; set; }

    public bool IsVerifyTarget { get; set; }

    public double HorizontalDeflection { get; set; }

    public double HorizontalDeflectionMill { get; set; }

    public int HorizontalDeflectionClick { get; set; }

    public TimeSpan LowTime { get; set; }
}
