/*
 * Sets up a rifle and provides the click and wheel behaviour that ORSIS300Rifle and ORSIS308Rifle
 * inherit. The isInit flag lets those subclasses skip all setup here and configure every field
 * themselves. With isInit true the constructor fills parameters, adds magnification steps,
 * optionally builds tables and zeroes the wheels, then computes Recoil. Wheel angles are negated
 * against the other rifles.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Винтовка ОРСИС338
/// </summary>
public class ORSIS338Rifle : RifleBase
{
	/// <summary>
	/// Gives about 3.6 degrees per click after the wheel overrides convert it with 57.29578.
	/// </summary>
	protected float CLICK_UP_RAD = 0.06283185f;

	protected float CLICK_RIGTH_RAD = 0.06283185f;

	public float smooth = 0.5f;

	/// <summary>
	/// isOnlyParametersInit only matters when isInit is true; with isInit false every field is left
	/// to the calling subclass constructor.
	/// </summary>
	public ORSIS338Rifle(bool isInit = true, bool isOnlyParametersInit = false)
	{
		if (isInit)
		{
			Mass = 6.5f;
			RifleTvist = 0.254;
			RifleClickShot = 0;
			RifleDistanceShot = 300.0;
			RiflePricelHeigth = 68.0;
			RifleCaliber = 8.6;
			RifleCaliberString = ".338";
			RifleAccuracy = 0.3;
			RifleLength = 1.27f;
			DerivationDirection = DerivationDirection.Rigth;
			RifleCaliberForPurchase = PurchasesName.caliber338_consume.ToString();
			IsAutoCorrectionEnable = false;
			IsZoomedScope = true;
			RifleEffectiveRange = "до 1800м";
			Bullet = new Bullet338LM();
			MaxShotDistance = 1800;
			DropDownTableBeginRange = 100;
			DropDownTableStep = 50;
			IsShoting = true;
			FireRate = 2200;
			MagazineСapacity = 5;
			MaxHorizontalClick = 260;
			MaxVerticalClick = 520;
			MinVerticalClick = -520;
			HorizontalClickPrice = 0.1;
			VerticalClickPrice = 0.1;
			IsMapedVerticalCorrection = false;
			VerticalCorrectionMap = new Dictionary<int, double>();
			InitIncrease();
			CurrentIncreaseRate = IncreaseRate[0];
			if (!isOnlyParametersInit)
			{
				// Bullet must be set first, since it is passed to the calculation.
				DropDownTable = Ballistic.CalculateDownTable(Bullet, this, WeaponState.Environment, Vector3.zero, Vector3.forward);

				IShotEnvironment clearEnvironment = WeaponState.Environment.DeepClone();
				clearEnvironment.SpeedWind = 5;
                DropDownTableWind = Ballistic.CalculateDownTableWithoutDerivation(Bullet, this, clearEnvironment, Vector3.zero, Vector3.forward);
				// Runs the overrides below with zero clicks, so the wheels are placed from
				// whatever count the base call leaves.
				HorizontalClick(0);
				VerticalClick(0);
			}
			// 0.5 × 9.14² × 16.2² / 6500 × 100 ≈ 168.6; computed only inside the isInit branch.
			Recoil = (float)(0.5 * Math.Pow(Bullet.BulletSpeed / 100.0, 2.0) * Bullet.BulletMass / ((double)(Mass * 1000f) / Bullet.BulletMass)) * 100f;
		}
	}

	/// <summary>
	/// Appends 31 steps, 5 to 20 by 0.5; it adds rather than replaces, so a second call on one
	/// instance would duplicate them.
	/// </summary>
	protected void InitIncrease()
	{
		IncreaseRate.Add(5f);
		IncreaseRate.Add(5.5f);
		IncreaseRate.Add(6f);
		IncreaseRate.Add(6.5f);
		IncreaseRate.Add(7f);
		IncreaseRate.Add(7.5f);
		IncreaseRate.Add(8f);
		IncreaseRate.Add(8.5f);
		IncreaseRate.Add(9f);
		IncreaseRate.Add(9.5f);
		IncreaseRate.Add(10f);
		IncreaseRate.Add(10.5f);
		IncreaseRate.Add(11f);
		IncreaseRate.Add(11.5f);
		IncreaseRate.Add(12f);
		IncreaseRate.Add(12.5f);
		IncreaseRate.Add(13f);
		IncreaseRate.Add(13.5f);
		IncreaseRate.Add(14f);
		IncreaseRate.Add(14.5f);
		IncreaseRate.Add(15f);
		IncreaseRate.Add(15.5f);
		IncreaseRate.Add(16f);
		IncreaseRate.Add(16.5f);
		IncreaseRate.Add(17f);
		IncreaseRate.Add(17.5f);
		IncreaseRate.Add(18f);
		IncreaseRate.Add(18.5f);
		IncreaseRate.Add(19f);
		IncreaseRate.Add(19.5f);
		IncreaseRate.Add(20f);
	}

	public override void VerticalClick(int click)
	{
		base.VerticalClick(click);
		GameObject wheel = GameObject.FindGameObjectWithTag("WheelVertical");
		// The angle is negated, so a count of 10 gives about -36 degrees and Y becomes -126.
		float angle = -(float)VerticalClickCount * (CLICK_UP_RAD * 57.29578f);
		wheel.transform.localEulerAngles = new Vector3(270f, angle - 90f, 0f);
	}

	public override void HorizontalClick(int click)
	{
		base.HorizontalClick(click);
		GameObject wheel = GameObject.FindGameObjectWithTag("WheelHorizontal");
		// Also negated: a count of 10 gives X ≈ -126 with Z fixed at -90.
		float angle = -(float)HorizontalClickCount * (CLICK_RIGTH_RAD * 57.29578f);
		wheel.transform.localEulerAngles = new Vector3(angle - 90f, 0f, -90f);
	}

	/// <summary>
	/// The click is subtracted, not added, which reverses its sign against the other rifles, so a
	/// negative click runs toward +MaxVerticalClick and a positive one toward -MaxVerticalClick.
	/// </summary>
	public override int GetVerticalClick(int currentClick, int click)
	{
		// Current 0 with click -600 gives 600, clamped to 520; current 0 with click 100 gives
		// -100.
		int verticalClick = currentClick - click;
		if (click < 0)
		{
			if (verticalClick <= MaxVerticalClick)
			{
				return verticalClick;
			}
			return MaxVerticalClick;
		}
		if (click > 0)
		{
			if (verticalClick >= -MaxVerticalClick)
			{
				return verticalClick;
			}
			return -MaxVerticalClick;
		}
		return currentClick;
	}

	public override int GetVerticalClickReal(int currentClick)
	{
		return currentClick;
	}

	/// <summary>
	/// Subtracts click and holds ±MaxHorizontalClick, like GetVerticalClick. A zero click returns
	/// currentClick unchanged.
	/// </summary>
	public override int GetHorizontalClick(int currentClick, int click)
	{
		// Current 250 with click -20 gives 270, clamped to MaxHorizontalClick 260.
		int horizontalClick = currentClick - click;
		if (click < 0)
		{
			if (horizontalClick <= MaxHorizontalClick)
			{
				return horizontalClick;
			}
			return MaxHorizontalClick;
		}
		if (click > 0)
		{
			if (horizontalClick >= -MaxHorizontalClick)
			{
				return horizontalClick;
			}
			return -MaxHorizontalClick;
		}
		return currentClick;
	}

	public override int GetHorizontalClickReal(int currentClick)
	{
		return currentClick;
	}
}
