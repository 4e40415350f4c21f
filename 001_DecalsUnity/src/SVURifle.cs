/*
 * Defines the SVU rifle, which is built the same way as the SVD but with silencer, mass and length
 * values of its own. The constructor sets the parameters first. It then computes both drop tables,
 * fills the vertical correction map, and turns the tagged wheels to zero clicks. After each base
 * click update, a wheel is rotated by a fixed radian step per click. The vertical index runs 0, 2,
 * 4, 6, then 7 to 20, and GetVerticalClickReal converts it to a continuous count from 0 to 17.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SVURifle : RifleBase
{
    /// <summary>
    /// Per-click wheel steps in radians: 0.20915 gives about 11.98° and 0.1472 about 8.434° after
    /// Rad2Deg.
    /// </summary>
    protected float CLICK_UP_RAD = 0.20915f;
    protected float CLICK_RIGTH_RAD = 0.1472f;
    public float smooth = 0.5f;
    /// <summary>
    /// A true isOnlyParametersInit yields a parameter-only object. Its DropDownTable, tables and
    /// correction map stay unbuilt, and no tagged objects are looked up.
    /// </summary>
    public SVURifle(bool isOnlyParametersInit = false)
    {
        Mass = 4.4f;
        RifleTvist = 0.32;
        RifleClickShot = 0;
        RifleDistanceShot = 0;
        RiflePricelHeigth = 80;
        RifleCaliber = 7.62;
        RifleCaliberString = "7.62 " + LocalizationManager.Instance.LocalizationCollection.String63;
        RifleAccuracy = 1.2;
        RifleLength = 0.98f;
        DerivationDirection = DerivationDirection.Rigth;
        RifleCaliberForPurchase = PurchasesName.caliber762_consume.ToString();

        RifleEffectiveRange = "700-800м";
        Bullet = new b7n1Bullet();

        // Silenced variant. Its ballistic parameters still use the same b7n1Bullet as the other
        // 7.62 rifles in this file set.
        IsSilencer = true;
        MaxShotDistance = 1300;
        DropDownTableBeginRange = 100;
        DropDownTableStep = 50;

        IsShoting = true;
        FireRate = 500;
        MagazineСapacity = 10;
        MaxHorizontalClick = 20;
        MaxVerticalClick = 20;
        MinVerticalClick = 0;
        HorizontalClickPrice = 0.5;
        VerticalClickPrice = 0.745;
        IsMapedVerticalCorrection = true;
        VerticalCorrectionMap = new Dictionary<int, double>();
        // A single magnification entry, so the index-0 read below always yields 4.0.
        IncreaseRate.Add(4.0f);

        CurrentIncreaseRate = IncreaseRate[0];

        if (!isOnlyParametersInit)
        {
            DropDownTable = Ballistic.CalculateDownTable(Bullet, this, WeaponState.Environment, Vector3.zero, Vector3.forward);
            // The 5 wind speed goes onto the object returned by DeepClone, so
            // WeaponState.Environment is not assigned directly.
            IShotEnvironment tEnvironment = WeaponState.Environment.DeepClone();
            tEnvironment.SpeedWind = 5;
            DropDownTableWind = Ballistic.CalculateDownTableWithoutDerivation(Bullet, this, tEnvironment, Vector3.zero, Vector3.forward);

            // Runs only after DropDownTable and DropDownTableWind have both been assigned.
            if (IsMapedVerticalCorrection)
            {
                FillVerticalCorrectionMap();
            }

            HorizontalClick(0);
            VerticalClick(0);
        }

        // Computed for every instance, including parameter-only ones. The result is proportional
        // to BulletSpeed² and BulletMass² and inversely proportional to Mass.
        Recoil = (float)(0.5 * Math.Pow(Bullet.BulletSpeed / 100, 2) * Bullet.BulletMass / ((Mass * 1000) / Bullet.BulletMass)) * 100;

    }


    public override void VerticalClick(int click)
    {
        base.VerticalClick(click);

        GameObject _sphereV = GameObject.FindGameObjectWithTag("WheelVertical");
        float _angleV = VerticalClickCount * (CLICK_UP_RAD * Mathf.Rad2Deg);
        // VerticalClickCount is read after base.VerticalClick returns. Three clicks, for example,
        // give about 35.9° about local Y.
        _sphereV.transform.localEulerAngles = new Vector3(270f, _angleV, 0f);
    }

    public override void HorizontalClick(int click)
    {
        base.HorizontalClick(click);

        GameObject _sphereH = GameObject.FindGameObjectWithTag("WheelHorizontal");
        float _angleH = HorizontalClickCount * (CLICK_RIGTH_RAD * Mathf.Rad2Deg);
        _sphereH.transform.localEulerAngles = new Vector3(270f + _angleH, 0f, 0f);
    }

    /// <summary>
    /// Rotates a point about an arbitrary pivot by translating the pivot to the origin, rotating,
    /// and translating back.
    /// </summary>
    public static Vector3 RotatePointAroundPivot(Vector3 point, Vector3 pivot, Quaternion angle)
    {
        return angle * (point - pivot) + pivot;
    }

    public override void TriggerClick(float handle)
    {
        GameObject _trigger = GameObject.FindGameObjectWithTag("WeaponTrigger");

        // The handle is scaled by Rad2Deg × 0.01 and negated. For example, a handle of 100 tilts
        // the trigger to about 212.7° on local X.
        float _angle = -(handle * Mathf.Rad2Deg * 0.01f);
        _trigger.transform.localEulerAngles = new Vector3(270f + _angle, 0f, 0f);
    }
    //Высчитываем индекс для массива кликов
    public override int GetVerticalClick(int currentClick, int click)
    {
        // Moving up from 0 by one gives 1, which is bumped to 2. From 4, one step gives 5, which
        // becomes 6. Going down from 6 reaches 4, 2, then 0. Above 6, steps are single, capped at
        // MaxVerticalClick (20).
        int _currentClick = currentClick + click;
        if (click < 0)
        {
            if (_currentClick == 5)
            {
                return 4;
            }
            else if (_currentClick == 3)
            {
                return 2;
            }
            else if (_currentClick == 1)
            {
                return 0;
            }
            else if (_currentClick < 0)
            {
                return 0;
            }
            else
            {
                return _currentClick;
            }
        }
        else if (click > 0)
        {
            if (_currentClick == 1)
            {
                return 2;
            }
            else if (_currentClick == 3)
            {
                return 4;
            }
            else if (_currentClick == 5)
            {
                return 6;
            }
            else if (_currentClick > MaxVerticalClick)
            {
                return MaxVerticalClick;
            }
            else
            {
                return _currentClick;
            }
        }
        else
        {
            return currentClick;
        }
    }

    //Высчитываем индекс для массива кликов
    public override int GetHorizontalClick(int currentClick, int click)
    {
        // Each direction checks only its own limit, ±MaxHorizontalClick (20). For example, 18 + 5
        // returns 20.
        int _currentClick = currentClick + click;
        if (click < 0)
        {
            if (_currentClick < -MaxHorizontalClick)
            {
                return -MaxHorizontalClick;
            }
            else
            {
                return _currentClick;
            }
        }
        else if (click > 0)
        {
            if (_currentClick > MaxHorizontalClick)
            {
                return MaxHorizontalClick;
            }
            else
            {
                return _currentClick;
            }
        }
        else
        {
            return currentClick;
        }
    }

    public override int GetVerticalClickReal(int currentClick)
    {
        // Index 0 maps to 0, indexes up to 2 to 1, up to 4 to 2, and up to 6 to 3, which undoes
        // the skipped odd steps.
        if (currentClick == 0)
        {
            return 0;
        }
        else if (currentClick <= 6)
        {
            if (currentClick <= 2)
            {
                return 1;
            }
            else if (currentClick <= 4)
            {
                return 2;
            }
            else if (currentClick <= 6)
            {
                return 3;
            }
        }

        // For indexes above 6, subtract 3. The largest index, 20, gives 17.
        return currentClick - 3;
    }

    public override int GetHorizontalClickReal(int currentClick)
    {
        return currentClick;
    }

}
