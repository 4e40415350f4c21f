/*
 * Defines a rifle that reuses ORSIS338Rifle's click and wheel behaviour but supplies its own
 * parameters. base(false, false) makes the parent constructor skip its setup, so this constructor
 * sets every field, adds the parent's magnification steps, builds the tables and computes Recoil.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Винтовка ОРСИС300
/// </summary>
public class ORSIS300Rifle : ORSIS338Rifle
{
	/// <summary>
	/// isOnlyParametersInit is not passed to the base; it only gates the table and wheel steps
	/// here.
	/// </summary>
	public ORSIS300Rifle(bool isOnlyParametersInit = false)
		: base(false, false)
	{
		Mass = 6.3f;
		RifleTvist = 0.254;
		RifleClickShot = 0;
		RifleDistanceShot = 300.0;
		RiflePricelHeigth = 68.0;
		RifleCaliber = 7.62;
		RifleCaliberString = ".300WM";
		RifleAccuracy = 0.3;
		RifleLength = 1.23f;
		DerivationDirection = DerivationDirection.Rigth;
		RifleCaliberForPurchase = PurchasesName.caliber300_consume.ToString();
		IsAutoCorrectionEnable = false;
		IsZoomedScope = true;
		RifleEffectiveRange = "до 1300м";
		Bullet = new Bullet300WM();
		MaxShotDistance = 1500;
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
		InitIncrease();
		CurrentIncreaseRate = IncreaseRate[0];
		if (!isOnlyParametersInit)
		{
			DropDownTable = Ballistic.CalculateDownTable(Bullet, this, WeaponState.Environment, Vector3.zero, Vector3.forward);

			IShotEnvironment clearEnvironment = WeaponState.Environment.DeepClone();
			clearEnvironment.SpeedWind = 5;
            DropDownTableWind = Ballistic.CalculateDownTableWithoutDerivation(Bullet, this, clearEnvironment, Vector3.zero, Vector3.forward);
			// These dispatch to ORSIS338Rifle's overrides, whose angle fields are set by
			// initializers before any constructor body runs.
			HorizontalClick(0);
			VerticalClick(0);
		}
		Recoil = (float)(0.5 * Math.Pow(Bullet.BulletSpeed / 100.0, 2.0) * Bullet.BulletMass / ((double)(Mass * 1000f) / Bullet.BulletMass)) * 100f;
	}
}
