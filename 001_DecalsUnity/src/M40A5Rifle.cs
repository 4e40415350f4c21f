/*
 * Sets one rifle's fixed parameters and turns the scene's turret wheels as clicks change.
 * Construction fills inherited fields, and builds tables and zeroes the wheels only when
 * isOnlyParametersInit is false; Recoil is always derived last. The Get click methods just return
 * clamped targets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Винтовка М40А5
/// </summary>
public class M40A5Rifle : RifleBase
{
	protected float CLICK_UP_RAD = 0.098125f;

	protected float CLICK_RIGTH_RAD = 0.098125f;

	public float smooth = 0.5f;

	public M40A5Rifle(bool isOnlyParametersInit = false)
	{
		Mass = 7.5f;
		RifleTvist = 0.286;
		RifleClickShot = 0;
		RifleDistanceShot = 100.0;
		RiflePricelHeigth = 68.0;
		RifleCaliber = 7.62;
		RifleCaliberString = ".308";
		RifleAccuracy = 1.0;
		RifleLength = 1.124f;
		DerivationDirection = DerivationDirection.Rigth;
		RifleCaliberForPurchase = PurchasesName.caliber308_consume.ToString();
		RifleEffectiveRange = "до 800м";
		Bullet = new M118LRBullet();
		MaxShotDistance = 1300;
		DropDownTableBeginRange = 100;
		DropDownTableStep = 50;
		IsShoting = true;
		FireRate = 2200;
		MagazineСapacity = 5;
		MaxHorizontalClick = 260;
		MaxVerticalClick = 520;
		MinVerticalClick = -520;
		HorizontalClickPrice = 0.0727;
		VerticalClickPrice = 0.0727;
		IsMapedVerticalCorrection = false;
		VerticalCorrectionMap = new Dictionary<int, double>();
		// Only one step, 10, is added here; it has to precede the IncreaseRate[0] read below.
		IncreaseRate.Add(10f);
		CurrentIncreaseRate = IncreaseRate[0];
		if (!isOnlyParametersInit)
		{
			DropDownTable = Ballistic.CalculateDownTable(Bullet, this, WeaponState.Environment, Vector3.zero, Vector3.forward);

			// SpeedWind 5 is applied to the DeepClone result, not to WeaponState.Environment,
			// which the drop table above read.
			IShotEnvironment clearEnvironment = WeaponState.Environment.DeepClone();
			clearEnvironment.SpeedWind = 5;
            DropDownTableWind = Ballistic.CalculateDownTableWithoutDerivation(Bullet, this, clearEnvironment, Vector3.zero, Vector3.forward);
			HorizontalClick(0);
			VerticalClick(0);
		}
		// With rifle mass 7.5: 0.5 × 7.83² × 10.76² / 7500 × 100 ≈ 47.3.
		Recoil = (float)(0.5 * Math.Pow(Bullet.BulletSpeed / 100.0, 2.0) * Bullet.BulletMass / ((double)(Mass * 1000f) / Bullet.BulletMass)) * 100f;
	}

	public override void VerticalClick(int click)
	{
		base.VerticalClick(click);
		GameObject wheel = GameObject.FindGameObjectWithTag("WheelVertical");
		float y = (float)VerticalClickCount * (CLICK_UP_RAD * 57.29578f);
		// Offsets Y by -90 degrees, so a click count of 0 gives (270, -90, 0) and each click adds
		// about 5.622 degrees.
		wheel.transform.localEulerAngles = new Vector3(270f, y - 90f, 0f);
	}

	public override void HorizontalClick(int click)
	{
		base.HorizontalClick(click);
		GameObject wheel = GameObject.FindGameObjectWithTag("WheelHorizontal");
		float angle = (float)HorizontalClickCount * (CLICK_RIGTH_RAD * 57.29578f);
		// X carries the click angle less 90 with Z fixed at -90; a count of 10 gives X ≈ -33.8.
		wheel.transform.localEulerAngles = new Vector3(angle - 90f, 0f, -90f);
	}

	public override int GetVerticalClick(int currentClick, int click)
	{
		// Unlike M110Rifle, bounds are ±MaxVerticalClick and MinVerticalClick is not read; current
		// 500 with click 40 gives 520.
		int verticalClick = currentClick + click;
		if (click < 0)
		{
			if (verticalClick >= -MaxVerticalClick)
			{
				return verticalClick;
			}
			return -MaxVerticalClick;
		}
		if (click > 0)
		{
			if (verticalClick <= MaxVerticalClick)
			{
				return verticalClick;
			}
			return MaxVerticalClick;
		}
		return currentClick;
	}

	public override int GetVerticalClickReal(int currentClick)
	{
		return currentClick;
	}

	public override int GetHorizontalClick(int currentClick, int click)
	{
		// Held to ±260: current -250 with click -20 gives -260; a zero click returns currentClick
		// unchanged.
		int horizontalClick = currentClick + click;
		if (click < 0)
		{
			if (horizontalClick >= -MaxHorizontalClick)
			{
				return horizontalClick;
			}
			return -MaxHorizontalClick;
		}
		if (click > 0)
		{
			if (horizontalClick <= MaxHorizontalClick)
			{
				return horizontalClick;
			}
			return MaxHorizontalClick;
		}
		return currentClick;
	}

	public override int GetHorizontalClickReal(int currentClick)
	{
		return currentClick;
	}
}
