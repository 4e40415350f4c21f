/*
 * Defines the SVD rifle: its parameters, range tables and scope wheels, plus a trigger animation.
 * In the constructor, parameters come first, then the drop tables, then the vertical correction
 * map, then the zero-click wheel updates. After each base click update, the tagged wheel or
 * trigger is rotated by a per-click angle. The vertical click index skips the odd values 1, 3 and
 * 5. GetVerticalClickReal folds the index back into a continuous count, so indices 0 to 20 map to
 * counts 0 to 17.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SVDRifle : RifleBase
{
    /// <summary>
    /// Radians per click: about 11.98° vertically and 8.434° horizontally after Rad2Deg.
    /// </summary>
    protected float CLICK_UP_RAD = 0.20915f;
    protected float CLICK_RIGTH_RAD = 0.1472f;
    public float smooth = 0.5f;
    /// <summary>
    /// When isOnlyParametersInit is true, only the parameters and Recoil are set. The tables, the
    /// correction map and the tagged wheel lookups are skipped.
    /// </summary>
    public SVDRifle(bool isOnlyParametersInit = false)
    {
        Mass = 4.5f;
        RifleTvist = 0.32;
        RifleClickShot = 0;
        RifleDistanceShot = 0;
        RiflePricelHeigth = 80;
        RifleCaliber = 7.62;
        RifleCaliberString = "7.62 " + LocalizationManager.Instance.LocalizationCollection.String63;
        RifleAccuracy = 1.04;
        RifleLength = 1.21f;
        DerivationDirection = DerivationDirection.Rigth;
        RifleCaliberForPurchase = PurchasesName.caliber762_consume.ToString();

        Bullet = new b7n1Bullet();
        RifleEffectiveRange = "700-800м";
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
        // Setting this true makes the constructor call FillVerticalCorrectionMap once
        // DropDownTable has been assigned.
        IsMapedVerticalCorrection = true;
        VerticalCorrectionMap = new Dictionary<int, double>();

        // Only one magnification is listed, so CurrentIncreaseRate is fixed at 4.0.
        IncreaseRate.Add(4.0f);

        CurrentIncreaseRate = IncreaseRate[0];

        if (!isOnlyParametersInit)
        {
            DropDownTable = Ballistic.CalculateDownTable(Bullet, this, WeaponState.Environment, Vector3.zero, Vector3.forward);
            // The wind speed of 5 goes onto the DeepClone result, leaving
            // WeaponState.Environment's own SpeedWind untouched here.
            IShotEnvironment tEnvironment = WeaponState.Environment.DeepClone();
            tEnvironment.SpeedWind = 5;
            DropDownTableWind = Ballistic.CalculateDownTableWithoutDerivation(Bullet, this, tEnvironment, Vector3.zero, Vector3.forward);

            if (IsMapedVerticalCorrection)
            {
                FillVerticalCorrectionMap();
            }

            HorizontalClick(0);
            VerticalClick(0);
        }

        // This line sits outside the isOnlyParametersInit branch, so parameter-only instances also
        // get a Recoil value.
        Recoil = (float)(0.5 * Math.Pow(Bullet.BulletSpeed / 100, 2) * Bullet.BulletMass / ((Mass * 1000) / Bullet.BulletMass)) * 100;

    }


    public override void VerticalClick(int click)
    {
        base.VerticalClick(click);

        GameObject _sphereV = GameObject.FindGameObjectWithTag("WheelVertical");
        // Count × 11.98°. For example, 5 clicks rotate the vertical wheel about 59.9° around local
        // Y.
        float _angleV = VerticalClickCount * (CLICK_UP_RAD * Mathf.Rad2Deg);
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
    /// Subtracts the pivot, rotates the offset by the quaternion, then adds the pivot back. The
    /// result is the point orbited around the pivot rather than around the origin.
    /// </summary>
    public static Vector3 RotatePointAroundPivot(Vector3 point, Vector3 pivot, Quaternion angle)
    {
        return angle * (point - pivot) + pivot;
    }

    public override void TriggerClick(float handle)
    {
        GameObject _trigger = GameObject.FindGameObjectWithTag("WeaponTrigger");

        // For example, handle 50 gives −(50 × 57.296 × 0.01) ≈ −28.65°, so the trigger's local X
        // becomes about 241.35°.
        float _angle = -(handle * Mathf.Rad2Deg * 0.01f);
        _trigger.transform.localEulerAngles = new Vector3(270f + _angle, 0f, 0f);
    }
    //Высчитываем индекс для массива кликов
    public override int GetVerticalClick(int currentClick, int click)
    {
        // Odd results 1, 3 and 5 are pushed one step further in the direction of travel. Upward,
        // the index goes 0→2→4→6→7…20; downward, it goes 6→4→2→0. Values outside 0..20 are
        // clamped.
        int _currentClick = currentClick + click;
        if (click < 0)
        {
            if (_currentClick == 5)
            {
                return 4;
            } else  if (_currentClick == 3)
            {
                return 2;
            }else  if (_currentClick == 1)
            {
                return 0;
            }else if (_currentClick < 0)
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
            }else if (_currentClick == 5)
            {
                return 6;
            }else if (_currentClick > MaxVerticalClick)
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
        // A symmetric clamp to ±20, applied in the direction of movement. A zero click returns the
        // current value.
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
        // Collapses the skipped index values: 0→0, 1–2→1, 3–4→2, 5–6→3.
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

        // Above 6, the index is offset by three. For example, 7 gives 4 and 20 gives 17.
        return currentClick - 3;
    }

    public override int GetHorizontalClickReal(int currentClick)
    {
        return currentClick;
    }

}
