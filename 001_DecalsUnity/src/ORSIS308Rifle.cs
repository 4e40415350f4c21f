/*
 * Configures a rifle on top of ORSIS338Rifle's click handling. The parent constructor, called with
 * isInit false, does nothing, so this one sets all parameters, takes magnification steps from
 * InitIncrease, and builds drop tables before zeroing the wheels.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Винтовка ОРСИС308
/// </summary>
public class ORSIS308Rifle : ORSIS338Rifle
{
	public ORSIS308Rifle(bool isOnlyParametersInit = false)
		: base(false, false)
	{
		Mass = 6.1f;
		RifleTvist = 0.254;
		RifleClickShot = 0;
		RifleDistanceShot = 300.0;
		RiflePricelHeigth = 68.0;
		RifleCaliber = 7.62;
		RifleCaliberString = ".308";
		RifleAccuracy = 0.3;
		RifleLength = 1.21f;
		DerivationDirection = DerivationDirection.Rigth;
		RifleCaliberForPurchase = PurchasesName.caliber308_consume.ToString();
		IsAutoCorrectionEnable = false;
		IsZoomedScope = true;
		RifleEffectiveRange = "до 1000м";
		Bullet = new M118LRBullet();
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
		// InitIncrease appends 31 steps from 5 to 20, and this has to happen before index 0 is
		// read.
		InitIncrease();
		CurrentIncreaseRate = IncreaseRate[0];
		if (!isOnlyParametersInit)
		{
			DropDownTable = Ballistic.CalculateDownTable(Bullet, this, WeaponState.Environment, Vector3.zero, Vector3.forward);

			IShotEnvironment clearEnvironment = WeaponState.Environment.DeepClone();
			clearEnvironment.SpeedWind = 5;
            DropDownTableWind = Ballistic.CalculateDownTableWithoutDerivation(Bullet, this, clearEnvironment, Vector3.zero, Vector3.forward);
			HorizontalClick(0);
			VerticalClick(0);
		}
		// Rifle mass 6.1 with the same bullet as M110Rifle gives 0.5 × 7.83² × 10.76² / 6100 × 100
		// ≈ 58.2.
		Recoil = (float)(0.5 * Math.Pow(Bullet.BulletSpeed / 100.0, 2.0) * Bullet.BulletMass / ((double)(Mass * 1000f) / Bullet.BulletMass)) * 100f;
	}
}
