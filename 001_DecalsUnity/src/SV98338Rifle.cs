/*
 * Configures a rifle derived from SV98Rifle, whose constructor is called with (false, false)
 * before this body sets every parameter itself. Unless only parameters are requested, it builds
 * drop tables, fills auto-correction data, and zeroes both wheels through the inherited click
 * methods. Recoil is computed in all cases.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Винтовка СВ98 8.6х65
/// </summary>
public class SV98338Rifle : SV98Rifle
{
	public SV98338Rifle(bool isOnlyParametersInit = false)
		: base(false, false)
	{
		Mass = 8.2f;
		RifleTvist = 0.254;
		RifleClickShot = 0;
		RifleDistanceShot = 300.0;
		RiflePricelHeigth = 80.0;
		RifleCaliber = 8.6;
		// Reads LocalizationManager.Instance, so even parameter-only construction needs that
		// instance available.
		RifleCaliberString = "8.6 " + LocalizationManager.Instance.LocalizationCollection.String63;
		RifleCaliberForPurchase = PurchasesName.caliber86_consume.ToString();
		RifleAccuracy = 0.6;
		RifleLength = 1.3f;
		DerivationDirection = DerivationDirection.Rigth;
		IsAutoCorrectionEnable = true;
		IsZoomedScope = true;
		RifleEffectiveRange = "до 1300м";
		Bullet = new sc152();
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
		// Fifteen steps from 3 to 10, added before CurrentIncreaseRate reads the first.
		IncreaseRate.Add(3f);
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

			IShotEnvironment clearEnvironment = WeaponState.Environment.DeepClone();
			clearEnvironment.SpeedWind = 5;
            DropDownTableWind = Ballistic.CalculateDownTableWithoutDerivation(Bullet, this, clearEnvironment, Vector3.zero, Vector3.forward);
			// Runs after both tables exist and before the wheels are zeroed.
			FillAutoCorrectionInfo();
			HorizontalClick(0);
			VerticalClick(0);
		}
		// 0.5 × 9.05² × 16.2² / 8200 × 100 ≈ 131.1.
		Recoil = (float)(0.5 * Math.Pow(Bullet.BulletSpeed / 100.0, 2.0) * Bullet.BulletMass / ((Mass * 1000f) / Bullet.BulletMass)) * 100f;
	}
}
