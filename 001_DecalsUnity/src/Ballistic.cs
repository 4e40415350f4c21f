/*
 * Turns a bullet, weapon and environment into a sampled trajectory by filling a new
 * BallisticCalculator and returning what its Calc produces. The four public wrappers differ only
 * in the flags they pass to Calculate. The flags decide whether sight height and the zeroing angle
 * apply, whether the spin term runs, and whether the environment's wind vector replaces the scalar
 * wind. Each call builds its own calculator, so nothing carries over from one call to the next.
 */
using System;
using UnityEngine;

public static class Ballistic {
    public static BulletSegementPath[] CalculateDownTable(IBullet bullet, IWeapon waepon, IShotEnvironment environment, Vector3 bulletStartPosition, Vector3 bulletShotDirection) {
        return Calculate(bullet, waepon, environment, bulletStartPosition, bulletShotDirection, false, true);
    }
    
    /// <summary>
    /// Drops sight height, zeroing angle and spin, and ignores the wind vector.
    /// </summary>
    public static BulletSegementPath[] CalculateDownTableWithoutDerivation(IBullet bullet, IWeapon waepon, IShotEnvironment environment, Vector3 bulletStartPosition, Vector3 bulletShotDirection) {
        return Calculate(bullet, waepon, environment, bulletStartPosition, bulletShotDirection, true, false);
    }

    public static BulletSegementPath[] CalculateBallisticForShot(IBullet bullet, IWeapon waepon, IShotEnvironment environment, Vector3 bulletStartPosition, Vector3 bulletShotDirection) {
        return Calculate(bullet, waepon, environment, bulletStartPosition, bulletShotDirection, false, true, true);
    }

    /// <summary>
    /// Like CalculateBallisticForShot but with no sight height and no zeroing angle.
    /// </summary>
    public static BulletSegementPath[] CalculateBallisticForHipShot(IBullet bullet, IWeapon waepon, IShotEnvironment environment, Vector3 bulletStartPosition, Vector3 bulletShotDirection) {
        return Calculate(bullet, waepon, environment, bulletStartPosition, bulletShotDirection, true, true, true);
    }

    public static BulletSegementPath[] Calculate(IBullet bullet, IWeapon waepon, IShotEnvironment environment, Vector3 bulletStartPosition, Vector3 bulletShotDirection, bool isDropTable, bool isDerivation, bool isRealShot = false) {
        BallisticCalculator ballisticCalculator = new BallisticCalculator(waepon);
        ballisticCalculator.BulletUgol = 0.0;
        ballisticCalculator.BulletSpeed = bullet.BulletSpeed;
        ballisticCalculator.Mass = bullet.BulletMass;
        // A drop table starts at height zero. Pricel 0 removes the start offset that Calc applies,
        // and the check below also skips zeroing.
        if (isDropTable) {
            ballisticCalculator.Pricel = 0.0;
        } else {
            ballisticCalculator.Pricel = waepon.RiflePricelHeigth;
        }
        ballisticCalculator.Bk = bullet.BulletBallisticFactor;
        ballisticCalculator.Caliber = waepon.RifleCaliber;
        ballisticCalculator.Termometer = environment.Temp;
        ballisticCalculator.RifleDistanceShot = waepon.RifleDistanceShot;
        ballisticCalculator.HorizontalClickPrice = waepon.HorizontalClickPrice;
        ballisticCalculator.VerticalClickPrice = waepon.VerticalClickPrice;

        // The zeroing pass runs before Tvist, wind and the target angle reach the calculator, so
        // it integrates with no spin, no wind and a level gravity. The launch is then tilted up by
        // the angle that the height at RifleDistanceShot subtends. Example: if PoiskUgol returns
        // -0.1 at 300, Atan2(0.1, 300) is 0.000333 rad, or 0.0191 degrees.
        if (!isDropTable && waepon.RifleDistanceShot > 0.0) {
            double distanceShot = waepon.RifleDistanceShot;
            ballisticCalculator.BulletUgol = Math.Atan2(Math.Abs(ballisticCalculator.PoiskUgol(distanceShot)), distanceShot) / Math.PI * 180.0;
        }
        // Only Tvist changes here; Bc skips the spin term when Tvist is 0.
        if (isDerivation) {
            ballisticCalculator.Tvist = waepon.RifleTvist;
        } else {
            ballisticCalculator.Tvist = 0.0;
        }
        ballisticCalculator.TabSpeedWind = environment.SpeedWind;
        // Only real shots use the wind vector. Otherwise Calc falls back to the scalar
        // TabSpeedWind as a pure sideways wind.
        if (isRealShot) {
            ballisticCalculator.TabSpeedWindVector = environment.SpeedWindVector;
        } else {
            ballisticCalculator.TabSpeedWindVector = null;
        }
        ballisticCalculator.Bar = environment.Bar;
        ballisticCalculator.TargetAngle = environment.TargetAngle;
        ballisticCalculator.Psi = environment.Psi;
        ballisticCalculator.BulletStartPosition = bulletStartPosition;
        ballisticCalculator.BulletShotDirection = bulletShotDirection;

        return ballisticCalculator.Calc();
    }
}
