/*
 * Defines the VSK-94 rifle: a 9-calibre rifle with automatic fire, a short table range and a
 * silencer. The constructor sets the parameters, builds both drop tables, then fills a 17-entry
 * vertical correction map from DropDownTable before zeroing the wheels. Click overrides rotate the
 * tagged scope wheels after the base class processes the click. The vertical click is clamped to
 * 0..16 and the horizontal click to ±20, and both real-count methods return the index unchanged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public sealed class VSK94Rifle : RifleBase
{
    /// <summary>
    /// Radian step per click for each wheel. After Rad2Deg these are about 11.98° vertical and
    /// 8.434° horizontal.
    /// </summary>
    private float CLICK_UP_RAD = 0.20915f;
    private float CLICK_RIGTH_RAD = 0.1472f;

    /// <summary>
    /// With isOnlyParametersInit true, FillVerticalCorrectionMap and the wheel updates are skipped,
    /// so VerticalCorrectionMap stays as the empty dictionary created below.
    /// </summary>
    public VSK94Rifle(bool isOnlyParametersInit = false)
    {
        Mass = 3.93f;
        RifleTvist = 0.24;
        RifleClickShot = 0;
        RifleDistanceShot = 0;
        RiflePricelHeigth = 80;
        RifleCaliber = 9.0;
        RifleCaliberString = "9 " + LocalizationManager.Instance.LocalizationCollection.String63;
        RifleAccuracy = 3.44;
        RifleLength = 0.932f;
        DerivationDirection = DerivationDirection.Rigth;
        RifleCaliberForPurchase = PurchasesName.caliber9_consume.ToString();

        // Enables automatic shooting at AutoFireRate 85, alongside the single-shot FireRate below.
        AutoFireRate = 85;
        IsAllowAutoShooting = true;

        RifleEffectiveRange = "200-300м";
        Bullet = new sp5Bullet();

        IsSilencer = true;
        MaxShotDistance = 400;
        DropDownTableBeginRange = 25;
        DropDownTableStep = 25;

        IsShoting = true;
        FireRate = 500;
        MagazineСapacity = 20;
        MaxHorizontalClick = 20;
        MaxVerticalClick = 16;
        MinVerticalClick = 0;
        HorizontalClickPrice = 0.5;
        VerticalClickPrice = 0.745;
        IsMapedVerticalCorrection = true;
        VerticalCorrectionMap = new Dictionary<int, double>();
        IncreaseRate.Add(4.0f);

        CurrentIncreaseRate = IncreaseRate[0];

        if (!isOnlyParametersInit)
        {
            // The table must exist before FillVerticalCorrectionMap runs, because the map reads
            // fixed indexes from it.
            DropDownTable = Ballistic.CalculateDownTable(Bullet, this, WeaponState.Environment, Vector3.zero, Vector3.forward);
            // SpeedWind = 5 is applied to the DeepClone result, not to the shared
            // WeaponState.Environment reference.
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

        // Recoil scales with the square of bullet speed/100 and the square of bullet mass, divided
        // by rifle Mass × 1000, times 50 overall.
        Recoil = (float)(0.5 * Math.Pow(Bullet.BulletSpeed / 100, 2) * Bullet.BulletMass / ((Mass * 1000) / Bullet.BulletMass)) * 100;
    }

    public override void VerticalClick(int click)
    {
        base.VerticalClick(click);

        GameObject _sphereV = GameObject.FindGameObjectWithTag("WheelVertical");
        // The count is multiplied by about 11.98° per click. Eight clicks turn the wheel around
        // 95.9° on local Y.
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
    /// Click k (1..16) maps to DropDownTable[25k−1]; for example, click 4 reads index 99 and click
    /// 16 reads index 399. Click 0 is fixed at 0, so the table needs at least 400 entries. The keys
    /// 0..16 cover every value GetVerticalClick can return.
    /// </summary>
    public override void FillVerticalCorrectionMap()
    {
        Dictionary<int, double> map = new Dictionary<int, double>();

        map.Add(0, 0);
        map.Add(1, DropDownTable[24].VClick);
        map.Add(2, DropDownTable[49].VClick);
        map.Add(3, DropDownTable[74].VClick);
        map.Add(4, DropDownTable[99].VClick);
        map.Add(5, DropDownTable[124].VClick);
        map.Add(6, DropDownTable[149].VClick);
        map.Add(7, DropDownTable[174].VClick);
        map.Add(8, DropDownTable[199].VClick);
        map.Add(9, DropDownTable[224].VClick);
        map.Add(10, DropDownTable[249].VClick);
        map.Add(11, DropDownTable[274].VClick);
        map.Add(12, DropDownTable[299].VClick);
        map.Add(13, DropDownTable[324].VClick);
        map.Add(14, DropDownTable[349].VClick);
        map.Add(15, DropDownTable[374].VClick);
        map.Add(16, DropDownTable[399].VClick);

        VerticalCorrectionMap = map;
    }


    //Высчитываем индекс для массива кликов
    public override int GetVerticalClick(int currentClick, int click)
    {
        // Clamped to 0..MaxVerticalClick (16). For example, 15 + 3 returns 16, and 2 − 5 returns
        // 0.
        int _currentClick = currentClick + click;
        if (click < 0)
        {
            if (_currentClick < 0)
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
            if (_currentClick > MaxVerticalClick)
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

    public override int GetVerticalClickReal(int currentClick)
    {
        return currentClick;
    }

    //Высчитываем индекс для массива кликов
    public override int GetHorizontalClick(int currentClick, int click)
    {
        // Clamped to ±20 on the side being moved toward. For example, −19 − 4 returns −20.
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

    public override int GetHorizontalClickReal(int currentClick)
    {
        return currentClick;
    }

}
