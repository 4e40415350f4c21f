/*
 * Defines the parameters of one bolt-action rifle in its constructor and maps scope-click counts
 * to the rotation of two tagged wheel objects in the scene. A full build computes two drop tables
 * through Ballistic and then turns both wheels to their starting angles. Passing true to the
 * constructor sets only the fields and skips the tables and all scene lookups. The four click
 * methods clamp any change to symmetric limits and return the stored count unchanged as the real
 * count.
 */
using System;
using UnityEngine;

public class AWMRifle : RifleBase
{
    /// <summary>
    /// These are the wheel's rotation per click in radians. 0.098125 × 57.29578 (degrees per
    /// radian) ≈ 5.62°, so 8 clicks turn a wheel about 45°.
    /// </summary>
    protected float CLICK_UP_RAD = 0.098125f;
    protected float CLICK_RIGTH_RAD = 0.098125f;
    public float smooth = 0.5f;

    public AWMRifle(bool isOnlyParametersInit = false)
    {
        Mass = 6.8f;

        RifleTvist = 0.286;
        RifleClickShot = 0;
        RifleDistanceShot = 300;
        RiflePricelHeigth = 68;

        RifleCaliber = 8.6;
        RifleCaliberString = ".338";
        RifleAccuracy = 0.6;

        RifleLength = 1.23f;
        DerivationDirection = DerivationDirection.Rigth;
        RifleCaliberForPurchase = PurchasesName.caliber338_consume.ToString();
        RifleEffectiveRange = "до 1800м";

        Bullet = new Bullet338LM();
        MaxShotDistance = 1800;
        DropDownTableBeginRange = 100;
        DropDownTableStep = 50;

        IsShoting = true;
        FireRate = 2200;
        MagazineСapacity = 5;

        // 32 × 8 + 4 = 260 horizontal clicks each way, and 65 × 8 = 520 vertical clicks each way.
        MaxHorizontalClick = 32 * 8 + 4;
        MaxVerticalClick = 65 * 8;
        MinVerticalClick = -65 * 8;

        HorizontalClickPrice = 0.0727;
        VerticalClickPrice = 0.0727;

        IsMapedVerticalCorrection = false;
        VerticalCorrectionMap = new System.Collections.Generic.Dictionary<int, double>();

        // The list holds one entry, so CurrentIncreaseRate starts at, and can only select, 10.
        IncreaseRate.Add(10.0f);
        CurrentIncreaseRate = IncreaseRate[0];

        // Every step inside this block needs a live scene and WeaponState.Environment, which is
        // why a parameters-only build skips it.
        if (!isOnlyParametersInit)
        {
            // This runs after every parameter above is set, because Ballistic receives this rifle
            // along with Bullet.
            DropDownTable = Ballistic.CalculateDownTable(Bullet, this, WeaponState.Environment, Vector3.zero, Vector3.forward);
            // SpeedWind is set on the clone, not on WeaponState.Environment, and 5 matches the
            // "Wind 5m/s" table column in the English texts.
            IShotEnvironment env = WeaponState.Environment.DeepClone();
            env.SpeedWind = 5;
            DropDownTableWind = Ballistic.CalculateDownTableWithoutDerivation(Bullet, this, env, Vector3.zero, Vector3.forward);

            // A zero click leaves both counts as they are, so these calls only turn the wheels to
            // match the current counts.
            HorizontalClick(0);
            VerticalClick(0);
        }

        // This simplifies to 50 × (BulletSpeed/100)² × BulletMass² / (Mass × 1000). With Mass 6.8,
        // the divisor is 6800.
        Recoil = (float)(0.5 * Math.Pow(Bullet.BulletSpeed / 100, 2) * Bullet.BulletMass / (Mass * 1000 / Bullet.BulletMass)) * 100;
    }

    public override void VerticalClick(int click)
    {
        base.VerticalClick(click);

        // The scene must contain an object with this tag, or the transform access below throws a
        // NullReferenceException.
        GameObject weel = GameObject.FindGameObjectWithTag("WheelVertical");
        float angle = VerticalClickCount * (CLICK_UP_RAD * 57.29578f);
        weel.transform.localEulerAngles = new Vector3(270f, angle - 90f, 0f);
    }

    public override void HorizontalClick(int click)
    {
        base.HorizontalClick(click);

        GameObject weel = GameObject.FindGameObjectWithTag("WheelHorizontal");
        float angle = HorizontalClickCount * (CLICK_RIGTH_RAD * 57.29578f);
        weel.transform.localEulerAngles = new Vector3(angle - 90f, 0f, -90f);
    }

    public override int GetVerticalClick(int currentClick, int click)
    {
        // The sum is clamped only in the direction of the change. For example, from 515 a change
        // of +10 gives 525, which returns 520, and from -515 a change of -10 gives -520.
        int verticalClick = (currentClick + click);

        if (click < 0)
        {
            if (verticalClick < -MaxVerticalClick)
                return -MaxVerticalClick;

            return verticalClick;
        }
        else if (click > 0)
        {
            if (verticalClick > MaxVerticalClick)
                return MaxVerticalClick;

            return verticalClick;
        }

        // A zero change returns the current count unclamped, even if it lies outside
        // ±MaxVerticalClick.
        return currentClick;
    }

    /// <summary>
    /// The count is passed through unchanged, so this rifle's real clicks equal its stored clicks.
    /// </summary>
    public override int GetVerticalClickReal(int currentClick)
    {
        return currentClick;
    }

    public override int GetHorizontalClick(int currentClick, int click)
    {
        // The same clamping as the vertical case applies here, with a limit of ±260. From 255, a
        // change of +10 returns 260.
        int horizontalClick = (currentClick + click);

        if (click < 0)
        {
            if (horizontalClick < -MaxHorizontalClick)
                return -MaxHorizontalClick;

            return horizontalClick;
        }
        else if (click > 0)
        {
            if (horizontalClick > MaxHorizontalClick)
                return MaxHorizontalClick;

            return horizontalClick;
        }

        return currentClick;
    }

    public override int GetHorizontalClickReal(int currentClick)
    {
        return currentClick;
    }
}
