/*
 * Global weapon state shared through static properties: the active rifle, binoculars and
 * meteostation with their type enums, the shot environment, ammunition, and UI and mode flags.
 * RifleBase.Shot reads Ammunition to pick and pop bullets, IsAiming to choose between scope and
 * hip paths, and CurrentRifleType for arcade paths. It also writes Environment.TargetAngle, so
 * Environment must be set before a shot. The FIELDS region gives starting values, including a
 * BaseAmmo instance as the default ammunition.
 */
using UnityEngine;

public static  class WeaponState
{
    #region PROPERTIES

    private static bool _isAiming;

    private static IShotEnvironment _environment;

    public static bool HappyDevice { get; set; }

    public static bool IsScopeReticleOn { get; set; }

    /// <summary>
    /// Every assignment, true or false, also sets the main camera, when one exists, to clear only
    /// depth.
    /// </summary>
    public static bool IsAiming
    {
        get { return _isAiming; }
        set
        {  
            _isAiming = value;
            if (Camera.main != null)  Camera.main.clearFlags = CameraClearFlags.Depth;
        }
    }

    public static IShotEnvironment Environment
    {
        get { return _environment; }
        set { _environment = value; }
    }

    public static IConcreteRifle Rifle { get; set; }

    public static IConcreteBinocularis Binocularis { get; set; }

    public static IConcreteMeteo Meteostation { get; set; }

    public static RiflesEnum CurrentRifleType { get; set; }

    public static BinocularisEnum CurrentBinocularisType
    {
        get { return _currentBinocularisType; }
        set { _currentBinocularisType = value; }
    }

    public static MeteoEnum CurrentMeteoType
    {
        get { return _currentMeteoType; }
        set { _currentMeteoType = value; }
    }

    public static RifleState RifleState { get; set; }

    public static bool ShortShot { get; set; }

    public static IAmmunition Ammunition
    {
        get { return _ammunition; }
        set { _ammunition = value; }
    }

    public static SniperState WalkMode { get; set; }

    public static bool IsShowHorizontalCorrect
    {
        get { return _isShowHorizontalCorrect; }
        set { _isShowHorizontalCorrect = value; }
    }

    public static bool IsShowVerticalCorrect
    {
        get { return _isShowVerticalCorrect; }
        set { _isShowVerticalCorrect = value; }
    }

    public static GunShot GunParticals { get; set; }
    
    public static bool MenuOn { get; set; }

    public static bool BeginShoting { get; set; }

    public static bool BeginFindRange { get; set; }

    #endregion


    #region FIELDS

    private static bool _isShowHorizontalCorrect = true;
    private static bool _isShowVerticalCorrect = true;
    private static BinocularisEnum _currentBinocularisType = BinocularisEnum.x7;
    private static MeteoEnum _currentMeteoType = MeteoEnum.ZeroMeteo;
    /// <summary>
    /// Default ammunition; replacing Ammunition changes what every rifle's Shot draws from.
    /// </summary>
    private static IAmmunition _ammunition = new BaseAmmo();

    #endregion
}
