/*
 * Base weapon contract that IConcreteRifle extends. It covers caliber as a number and as a string,
 * sight-click prices and limits, twist, accuracy, derivation direction, the settable loaded
 * IBullet, magazine capacity, fire rates with an auto-fire switch, zoom rates with a correction
 * map, and mass and length.
 */
using System.Collections.Generic;
using UnityEngine;

public interface IWeapon
{
    public bool IsShoting { get; }

    double RifleCaliber { get;}
    string RifleCaliberString { get; }
    double RiflePricelHeigth { get; }
    double RifleDistanceShot { get; }
    int RifleClickShot { get; }
    double RifleTvist { get; }
    double RifleAccuracy { get; }
    string RifleEffectiveRange { get; set; }
    
    DerivationDirection DerivationDirection { get; }

    IBullet Bullet { get; set; }
    double VerticalClickPrice { get; }

    bool IsSilencer { get; }

    double HorizontalClickPrice { get; }
    int MaxVerticalClick { get; }
    int MinVerticalClick { get; }
    
    int MaxHorizontalClick { get; }

    int MagazineСapacity { get; }

    bool IsZoomedScope { get; set; }
    
    bool IsEnableAutoShooting { get; set; }

    bool IsAllowAutoShooting { get; }
    int FireRate { get; }
    int AutoFireRate { get; }

    List<float> IncreaseRate { get; }

    float CurrentIncreaseRate { get; set; }

    /// <summary>
    /// Keys share the float type of IncreaseRate and CurrentIncreaseRate; each key maps to a double
    /// correction.
    /// </summary>
    Dictionary<float, double> CurrentIncreaseRateToCorrection { get; set; }

    int MaxShotDistance { get; }

    float Mass { get; set; }
    float RifleLength { get; set; }
}
