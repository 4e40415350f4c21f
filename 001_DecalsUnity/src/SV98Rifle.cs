/*
 * Defines the SV98 rifle: its ballistic, scope and shop parameters, its range tables and its
 * scope-wheel behaviour on top of RifleBase. The constructor sets the parameters first. It then
 * builds the drop tables, fills the per-magnification correction from DropDownTable, and finally
 * turns both wheels to their zero-click position. Click changes pass through base.VerticalClick or
 * base.HorizontalClick, and then the wheel transform found by tag is rotated by the resulting
 * count. The GetXClick methods clamp a proposed click to ±MaxXClick, and the GetXClickReal methods
 * return it unchanged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SV98Rifle : RifleBase
{
    /// <summary>
    /// Radians turned per click, converted with Mathf.Rad2Deg in the click overrides. With 0.09973,
    /// one click is about 5.714° of wheel rotation, and CLICK_RIGTH_RAD gives the same for the
    /// horizontal wheel.
    /// </summary>
    protected float CLICK_UP_RAD = 0.09973f;
    protected float CLICK_RIGTH_RAD = 0.09973f;
    public float smooth = 0.5f;
    /// <summary>
    /// With isInit false, nothing in the body runs and every inherited parameter keeps its default.
    /// With isOnlyParametersInit true, the parameters and Recoil are set, but the tables, the
    /// correction and the wheel lookups are skipped, so no scene objects are needed.
    /// </summary>
    public SV98Rifle(bool isInit = true, bool isOnlyParametersInit = false)
    {
        if (isInit)
        {
            Mass = 7.8f;
            RifleTvist = 0.32;
            RifleClickShot = 0;
            RifleDistanceShot = 300;
            RiflePricelHeigth = 80;
            RifleCaliber = 7.62;
            RifleCaliberString = "7.62 " + LocalizationManager.Instance.LocalizationCollection.String63;
            RifleAccuracy = 0.7;
            RifleLength = 1.27f;
            DerivationDirection = DerivationDirection.Rigth;
            RifleCaliberForPurchase = PurchasesName.caliber762_consume.ToString();
            IsAutoCorrectionEnable = true;

            IsZoomedScope = true;

            RifleEffectiveRange = "до 1000м";
            Bullet = new b7n1Bullet();
            MaxShotDistance = 1300;
            DropDownTableBeginRange = 100;
            DropDownTableStep = 50;

            IsShoting = true;
            FireRate = 2200;
            MagazineСapacity = 10;
            MaxHorizontalClick = 260;
            MaxVerticalClick = 520;
            MinVerticalClick = -520;
            HorizontalClickPrice = 0.1;
            VerticalClickPrice = 0.1;
            IsMapedVerticalCorrection = false;
            VerticalCorrectionMap = new Dictionary<int, double>();

            // Fifteen magnifications from 3.0 to 10.0 in steps of 0.5. FillAutoCorrectionInfo adds
            // a matching key for each one.
            IncreaseRate.Add(3.0f);
            IncreaseRate.Add(3.5f);
            IncreaseRate.Add(4.0f);
            IncreaseRate.Add(4.5f);
            IncreaseRate.Add(5.0f);
            IncreaseRate.Add(5.5f);
            IncreaseRate.Add(6.0f);
            IncreaseRate.Add(6.5f);
            IncreaseRate.Add(7.0f);
            IncreaseRate.Add(7.5f);
            IncreaseRate.Add(8.0f);
            IncreaseRate.Add(8.5f);
            IncreaseRate.Add(9.0f);
            IncreaseRate.Add(9.5f);
            IncreaseRate.Add(10.0f);

            CurrentIncreaseRate = IncreaseRate[0];

            if (!isOnlyParametersInit)
            {
                // DropDownTable must be assigned before FillAutoCorrectionInfo, because that
                // method indexes it directly.
                DropDownTable = Ballistic.CalculateDownTable(Bullet, this, WeaponState.Environment, Vector3.zero, Vector3.forward);
                // The 5 wind speed is set on the object returned by DeepClone, not on
                // WeaponState.Environment itself.
                IShotEnvironment tEnvironment = WeaponState.Environment.DeepClone();
                tEnvironment.SpeedWind = 5;
                DropDownTableWind = Ballistic.CalculateDownTableWithoutDerivation(Bullet, this, tEnvironment, Vector3.zero, Vector3.forward);

                FillAutoCorrectionInfo();

                // These zero-click calls run the wheel code, so objects tagged WheelHorizontal and
                // WheelVertical must exist at this point. If FindGameObjectWithTag returns null,
                // the transform access throws.
                HorizontalClick(0);
                VerticalClick(0);
            }

            // This reduces to 0.5·(BulletSpeed/100)²·BulletMass²/(Mass·1000)·100. Recoil therefore
            // grows with the square of both bullet speed and bullet mass, and shrinks as the
            // rifle's Mass rises.
            Recoil = (float)(0.5 * Math.Pow(Bullet.BulletSpeed / 100, 2) * Bullet.BulletMass / ((Mass * 1000) / Bullet.BulletMass)) * 100;

        }
    }

    /// <summary>
    /// Each key is a magnification, and its value is the VClick at index magnification×100−1 (for
    /// example, 3.5 gives index 349). DropDownTable therefore needs at least 1000 entries. The keys
    /// must match the IncreaseRate values exactly for a lookup by CurrentIncreaseRate to succeed.
    /// </summary>
    public override void FillAutoCorrectionInfo()
    {
        Dictionary<float, double> correction = new Dictionary<float, double>();

        correction.Add(3.0f, DropDownTable[299].VClick);
        correction.Add(3.5f, DropDownTable[349].VClick);
        correction.Add(4.0f, DropDownTable[399].VClick);
        correction.Add(4.5f, DropDownTable[449].VClick);
        correction.Add(5.0f, DropDownTable[499].VClick);
        correction.Add(5.5f, DropDownTable[549].VClick);
        correction.Add(6.0f, DropDownTable[599].VClick);
        correction.Add(6.5f, DropDownTable[649].VClick);
        correction.Add(7.0f, DropDownTable[699].VClick);
        correction.Add(7.5f, DropDownTable[749].VClick);
        correction.Add(8.0f, DropDownTable[799].VClick);
        correction.Add(8.5f, DropDownTable[849].VClick);
        correction.Add(9.0f, DropDownTable[899].VClick);
        correction.Add(9.5f, DropDownTable[949].VClick);
        correction.Add(10.0f, DropDownTable[999].VClick);

        CurrentIncreaseRateToCorrection = correction;
    }


    public override void VerticalClick(int click)
    {
        base.VerticalClick(click);

        GameObject _sphereV = GameObject.FindGameObjectWithTag("WheelVertical");
        // The angle is read from VerticalClickCount after the base call. For example, a count of
        // 10 gives 10 × 5.714 ≈ 57.14°, applied about local Y while X stays at 270°.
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

    //Высчитываем индекс для массива кликов
    public override int GetVerticalClick(int currentClick, int click)
    {
        // The clamp is applied only in the direction of movement. For example, current 510 with
        // click +20 gives 530, which is capped to 520. Current −515 with click −10 gives −525,
        // which is capped to −520.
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
            // A zero click returns the current value unchanged, with no clamping.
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
        // Current −250 with click −20 gives −270, which is capped to −260. Any result inside ±260
        // is returned as is.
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
