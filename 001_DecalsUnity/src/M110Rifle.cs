/*
 * Configures one rifle's fixed parameters and turns its turret wheels. The constructor fills
 * inherited fields, builds the drop tables and zeroes the wheels unless isOnlyParametersInit is
 * true, and computes Recoil last in every case. The click overrides call the base first, then
 * rotate the tagged wheel objects from the resulting counts, while the Get methods only return
 * targets and change no state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Винтовка М110
/// </summary>
public class M110Rifle : RifleBase
{
	/// <summary>
	/// Angle per click in radians; the wheel overrides multiply it by 57.29578, degrees per radian,
	/// so one click turns a wheel about 5.622 degrees.
	/// </summary>
	protected float CLICK_UP_RAD = 0.098125f;

	protected float CLICK_RIGTH_RAD = 0.098125f;

	public float smooth = 0.5f;

	public M110Rifle(bool isOnlyParametersInit = false)
	{
		Mass = 7.26f;
		RifleTvist = 0.286;
		RifleClickShot = 0;
		RifleDistanceShot = 100.0;
		RiflePricelHeigth = 68.0;
		RifleCaliber = 7.62;
		RifleCaliberString = ".308";
		RifleAccuracy = 1.27;
		RifleLength = 1.219f;
		DerivationDirection = DerivationDirection.Rigth;
		RifleCaliberForPurchase = PurchasesName.caliber308_consume.ToString();
		IsAutoCorrectionEnable = false;
		IsZoomedScope = true;
		RifleEffectiveRange = "до 800м";
		Bullet = new M118LRBullet();
		MaxShotDistance = 1300;
		DropDownTableBeginRange = 100;
		DropDownTableStep = 50;
		IsShoting = true;
		FireRate = 500;
		MagazineСapacity = 20;
		MaxHorizontalClick = 320;
		MaxVerticalClick = 320;
		MinVerticalClick = -260;
		HorizontalClickPrice = 0.0727;
		VerticalClickPrice = 0.0727;
		IsMapedVerticalCorrection = false;
		VerticalCorrectionMap = new Dictionary<int, double>();
		// Fourteen steps from 3.5 to 10 in halves; they must be added before CurrentIncreaseRate
		// reads index 0.
		IncreaseRate.Add(3.5f);
		IncreaseRate.Add(4f);
		IncreaseRate.Add(4.5f);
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
		CurrentIncreaseRate = IncreaseRate[0];
		if (!isOnlyParametersInit)
		{
			DropDownTable = Ballistic.CalculateDownTable(Bullet, this, WeaponState.Environment, Vector3.zero, Vector3.forward);

			// The wind table uses the DeepClone result with SpeedWind forced to 5, while the drop
			// table above reads WeaponState.Environment as it stands.
			IShotEnvironment clearEnvironment = WeaponState.Environment.DeepClone();
			clearEnvironment.SpeedWind = 5;
            DropDownTableWind = Ballistic.CalculateDownTableWithoutDerivation(Bullet, this, clearEnvironment, Vector3.zero, Vector3.forward);
			HorizontalClick(0);
			VerticalClick(0);
		}
		// Computed even for parameter-only construction: 0.5 × (783/100)² × 10.76 / (7260/10.76) ×
		// 100 ≈ 48.9.
		Recoil = (float)(0.5 * Math.Pow(Bullet.BulletSpeed / 100.0, 2.0) * Bullet.BulletMass / ((double)(Mass * 1000f) / Bullet.BulletMass)) * 100f;
	}

	public override void VerticalClick(int click)
	{
		base.VerticalClick(click);
		GameObject wheel = GameObject.FindGameObjectWithTag("WheelVertical");
		// Needs a scene object tagged WheelVertical; VerticalClickCount is read after the base
		// call, so a count of 10 sets the Y angle to about 56.2 degrees.
		float y = (float)VerticalClickCount * (CLICK_UP_RAD * 57.29578f);
		wheel.transform.localEulerAngles = new Vector3(270f, y, 0f);
	}

	public override void HorizontalClick(int click)
	{
		base.HorizontalClick(click);
		GameObject wheel = GameObject.FindGameObjectWithTag("WheelHorizontal");
		// The click angle is added to a 270-degree X base, so a count of 10 gives X ≈ 326.2.
		float x = (float)HorizontalClickCount * (CLICK_RIGTH_RAD * 57.29578f);
		wheel.transform.localEulerAngles = new Vector3(270f + x, 0f, 0f);
	}

	/// <summary>
	/// Clamps only toward the side being moved, down to MinVerticalClick and up to MaxVerticalClick.
	/// A zero click returns currentClick unchanged.
	/// </summary>
	public override int GetVerticalClick(int currentClick, int click)
	{
		// Bounds here are -260 and 320: current 300 with click 50 gives 320, and current 0 with
		// click -300 gives -260.
		int verticalClick = currentClick + click;
		if (click < 0)
		{
			if (verticalClick >= MinVerticalClick)
			{
				return verticalClick;
			}
			return MinVerticalClick;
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
		// Held to ±MaxHorizontalClick, ±320 here: current -300 with click -40 gives -320; a zero
		// click returns currentClick.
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
