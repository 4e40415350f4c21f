/*
 * Defines the VSSK rifle: a large-calibre, silenced rifle with a wide symmetric click range and no
 * mapped vertical correction. The constructor sets the parameters, builds both drop tables, then
 * zeroes the scope wheels. Click overrides rotate the wheels with −90° offsets, using larger
 * per-click steps than the other rifles here. The vertical click is clamped to ±260 and the
 * horizontal click to ±72.
 */
using System;
using UnityEngine;

public class VSSKRifle : RifleBase
{
    /// <summary>
    /// After Rad2Deg, one vertical click is 18° and one horizontal click is 5° of wheel rotation.
    /// </summary>
    private float CLICK_UP_RAD = 0.31415927f;
    private float CLICK_RIGTH_RAD = 0.08726646f;
    /// <summary>
    /// isOnlyParametersInit true skips both tables and the wheel lookups; only the parameters and
    /// Recoil are set.
    /// </summary>
    public VSSKRifle(bool isOnlyParametersInit = false)
    {
        Mass = 7.3f;
        RifleTvist = 0.355;
        RifleClickShot = 0;
        RifleDistanceShot = 100;
        RiflePricelHeigth = 70;
        RifleCaliber = 12.7;
        RifleCaliberString = "12.7 " + LocalizationManager.Instance.LocalizationCollection.String63;
        RifleAccuracy = 0.86;
        RifleLength = 1.125f;
        DerivationDirection = DerivationDirection.Rigth;
        RifleCaliberForPurchase = PurchasesName.caliber127_consume.ToString();
        RifleEffectiveRange = "500м";
        Bullet = new sc130();
        IsSilencer = true;
        IsBigCaliber = true;
        MaxShotDistance = 600;
        DropDownTableBeginRange = 50;
        DropDownTableStep = 50;

        IsShoting = true;
        FireRate = 1500;
        MagazineСapacity = 5;
        MaxHorizontalClick = 72;
        MaxVerticalClick = 260;
        MinVerticalClick = -260;
        HorizontalClickPrice = 0.2531;
        VerticalClickPrice = 0.2909;
        // With this false, no correction map is filled, and the constructor never assigns
        // VerticalCorrectionMap.
        IsMapedVerticalCorrection = false;

        // A single 7.0 magnification, which becomes CurrentIncreaseRate.
        IncreaseRate.Add(7.0f);

        CurrentIncreaseRate = IncreaseRate[0];

        if (!isOnlyParametersInit)
        {
            DropDownTable = Ballistic.CalculateDownTable(Bullet, this, WeaponState.Environment, Vector3.zero, Vector3.forward);
            IShotEnvironment tEnvironment = WeaponState.Environment.DeepClone();
            // The 5 wind speed is set on the DeepClone result instead of on
            // WeaponState.Environment.
            tEnvironment.SpeedWind = 5;
            DropDownTableWind = Ballistic.CalculateDownTableWithoutDerivation(Bullet, this, tEnvironment, Vector3.zero, Vector3.forward);

            HorizontalClick(0);
            VerticalClick(0);
        }

        // Recoil is proportional to BulletSpeed² × BulletMass² / Mass, and is set whether or not
        // the tables were built.
        Recoil = (float)(0.5 * Math.Pow(Bullet.BulletSpeed / 100, 2) * Bullet.BulletMass / ((Mass * 1000) / Bullet.BulletMass)) * 100;
    }

    public override void VerticalClick(int click)
    {
        base.VerticalClick(click);

        GameObject _sphereV = GameObject.FindGameObjectWithTag("WheelVertical");
        float _angleV = VerticalClickCount * (CLICK_UP_RAD * Mathf.Rad2Deg);
        // Local Y starts at −90°, and each click adds 18°. Five clicks give 0°.
        _sphereV.transform.localEulerAngles = new Vector3(270f, (-90f) + _angleV, 0f);
    }

    public override void HorizontalClick(int click)
    {
        base.HorizontalClick(click);

        GameObject _sphereH = GameObject.FindGameObjectWithTag("WheelHorizontal");
        float _angleH = HorizontalClickCount * (CLICK_RIGTH_RAD * Mathf.Rad2Deg);
        // Local X starts at −90° with a fixed −90° on Z. Each click adds 5°, so −18 clicks give
        // −180°.
        _sphereH.transform.localEulerAngles = new Vector3((-90f) + _angleH, 0f, -90f);
    }

    public override int GetVerticalClick(int currentClick, int click)
    {
        // Clamped in the direction of travel to ±260. For example, 255 + 10 returns 260.
        int _currentClick = currentClick + click;
        if (click < 0)
        {
            if (_currentClick < -MaxVerticalClick)
            {
                return -MaxVerticalClick;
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
        // Clamped to ±72. For example, −70 − 5 returns −72.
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
