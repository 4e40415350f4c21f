/*
 * Process-wide game options held in static properties that any code can read or change at any
 * time, with no validation. Most options are backed by private fields that give their starting
 * values, such as tree range 2000, grass range 20 and tracer bullets on. The plain auto-properties
 * start at their type defaults, for example IsArcade false. RifleBase.Shot reads IsArcade to
 * choose between ballistic paths and fixed straight-line paths. DisableDrawInstansin is the only
 * method: it hides a character's rendered meshes and switches the on-screen frame images for
 * arrows.
 */
using UnityEngine;
using UnityEngine.UI;

public static class GameSettings
{
    private static bool _isEnableScopeDisplay = false;
    private static bool _isShowCorrect = true;
    private static bool _isDrawInstansing = true;
    private static bool _isShowTime = false;
    private static bool _isShowWeaponEquipmentButtons = true;
    private static bool _isUseTracerBullets = true;
    private static bool _isEnableAutoZeroVertical = true;
    private static bool _isUseTargetDirectionsCompas = true;
    private static bool _isUseMoveTouchTypeAbsolute = false;
    /// <summary>
    /// Starting draw ranges, read and written through TreeRange and GrassRange.
    /// </summary>
    private static int _treeRange = 2000;
    private static int _grassRange = 20;
    private static float _speedJoy = 0;
    private static bool _isWorldCamera = true;
    private static bool _isShadow = false;
    private static bool _isRealNature = false;
    private static bool _isShowFlyBullet = true;

    public static bool IsUseMoveTouchTypeAbsolute
    {
        get { return _isUseMoveTouchTypeAbsolute; }
        set { _isUseMoveTouchTypeAbsolute = value; }
    }

    public static bool IsUseRotateTouchTypeAbsolute { get; set; }

    public static bool IsEnableAutoZeroVertical
    {
        get { return _isEnableAutoZeroVertical; }
        set { _isEnableAutoZeroVertical = value; }
    }

    public static bool IsEnableScopeDisplay
    {
        get{return false;}
        set { _isEnableScopeDisplay = value; }
    }

    public static bool IsShowCorrect
    {
        get { return _isShowCorrect; }
        set { _isShowCorrect = value; }
    }

    public static bool IsReticleLigthOn { get; set; }

    public static bool IsShowDropDownTable { get; set; }

    public static bool IsShowSettings { get; set; }

    public static bool IsShowWeaponEquipmentButtons
    {
        get { return _isShowWeaponEquipmentButtons; }
        set { _isShowWeaponEquipmentButtons = value; }
    }

    public static bool IsDrawInstansing
    {
        get { return _isDrawInstansing; }
        set { _isDrawInstansing = value; }
    }

    public static bool IsXBOXControl { get; set; }

    public static HandMode HandMode { get; set; }

    public static bool IsShowTime
    {
        get { return _isShowTime; }
        set { _isShowTime = value; }
    }

    public static bool IsUseTracerBullets
    {
        get { return _isUseTracerBullets; }
        set { _isUseTracerBullets = value; }
    }

    public static bool IsUseTargetDirectionsCompas
    {
        get { return _isUseTargetDirectionsCompas; }
        set { _isUseTargetDirectionsCompas = value; }
    }


    public static bool IsArcade { get; set; }

    public static bool IsNetwork { get; set; }

    public static int GrassRange
    {
        get { return _grassRange; }
        set { _grassRange = value; }
    }

    public static int TreeRange
    {
        get { return _treeRange; }
        set { _treeRange = value; }
    }

    public static bool IsLowMemoryMessageWasShown { get; set; }

    public static bool IsNetworkMarkerSet { get; set; }


    public static float SpeedJoy
    {
        get { return _speedJoy; }
        set { _speedJoy = value; }
    }

    public static bool IsWorldCamera
    {
        get { return _isWorldCamera; }
        set { _isWorldCamera = value; }
    }

    public static bool IsShadow
    {
        get { return _isShadow; }
        set { _isShadow = value; }
    }

    public static bool IsRealNature
    {
        get { return _isRealNature; }
        set { _isRealNature = value; }
    }

    public static bool IsInitVK { get; set; }

    public static bool IsShowFlyBullet
    {
        get { return _isShowFlyBullet; }
        set { _isShowFlyBullet = value; }
    }

    /// <summary>
    /// Does nothing when isDraw is true. When it is false, it hides every descendant of Character
    /// but not Character itself, then shows the optional arrows and disables the two frame images.
    /// Any null argument is skipped. The text RectTransforms are not touched, and nothing here
    /// turns renderers back on.
    /// </summary>
    public static void DisableDrawInstansin(Transform Character, bool isDraw, Image HorRamka = null, Image VerRamka = null, RectTransform HorRamkaText = null,
                                     RectTransform VerRamkaText = null, RectTransform HorRamkaText2 = null,
                                     RectTransform VerRamkaText2 = null, GameObject HorArrow = null,
                                     GameObject VerArrow = null)
    {
        if (!isDraw)
        {
            // Declared as null first so the lambda can refer to itself and recurse into each
            // child.
            System.Action<Transform> func = null;

            func = (Transform go) =>
            {

                for (int i = 0; i < go.childCount; i++)
                {
                    Transform child = go.GetChild(i);
                    
                    // Children with these two names are skipped together with their whole subtree,
                    // so their renderers stay enabled.
                    if (child.gameObject.name == "Weathrstation" || child.gameObject.name == "ReticleBinocularis") continue;


                    // Each child may carry either renderer type, so both are checked and disabled
                    // independently.
                    var msh = child.GetComponent<MeshRenderer>();
                    if (msh != null) msh.enabled = false;

                    //skinned
                    var msh1 = child.GetComponent<SkinnedMeshRenderer>();
                    if (msh1 != null) msh1.enabled = false;

                    // OkularSphere's own renderers are disabled above, but recursion stops here,
                    // so its descendants keep rendering.
                    if (child.gameObject.name != "OkularSphere")
                        func(child);
                }
            };

            // Starts the depth-first walk at the character's direct children.
            func(Character);


            // Arrows are activated as the frame images are hidden, so the indicators stay on
            // screen without the frames.
            if (HorArrow != null) HorArrow.SetActive(true);
            if (VerArrow != null) VerArrow.SetActive(true);


            if (HorRamka != null) HorRamka.enabled = false;
            if (VerRamka != null) VerRamka.enabled = false;
        }
    }

}
