/*
 * Runs one trajectory through a Bc and samples it once per unit of range for use in the game
 * world. The constructor fixes default values and picks a sample count by weapon type, and the
 * caller then sets the public inputs. Calc copies those inputs into Bc, resolves the wind, and
 * steps Bc.Integral until X passes each whole unit. It turns every sample into a world-space point
 * with mill and click corrections, and it also leaves the raw samples in the six arrays. PoiskUgol
 * reuses the same Bc for a run out to a given range and returns the height there. Calc then resets
 * position, velocity and time before it steps.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

internal class BallisticCalculator {
    public double AltimeterVar;
    public double Bar;
    public Bc Bc;
    public double Bk;
    public double BulletSpeed;
    public double BulletUgol;
    public string Drag;
    public double Mass;
    public double Pricel;
    public int TabSpeedDirection;
    public double TabSpeedWind;
    public double Termometer;
    public double TargetAngle;
    public int Distance;
    public double Tvist;
    public double[] Speed;
    public double[] Time;
    public double[] Energy;
    public double[] Xx;
    public double[] Yy;
    public double[] Zz;
    public double Caliber;
    public double Psi;

    public Vector3 BulletStartPosition;
    public Vector3 BulletShotDirection;
    public double RifleDistanceShot;

    public double HorizontalClickPrice;
    public double VerticalClickPrice;
    public Vector3? TabSpeedWindVector;

    /// <summary>
    /// The type tests run in order and the first match sets Distance, which is the size of the
    /// sample arrays; Calc yields at most Distance − 1 points. Example: an SVDRifle gets 1800, so
    /// its samples cover ranges 0 to 1798, and an unlisted weapon gets 2001.
    /// </summary>
    public BallisticCalculator(IWeapon waepon) {
        AltimeterVar = 100.0;
        Bar = 1000.05;
        Bc = new Bc();
        Bk = 0.398;
        BulletSpeed = 800.0;
        Drag = "G1";
        Mass = 9.7;
        Pricel = 2.0;
        TabSpeedDirection = 1;
        Termometer = 15.0;
        Distance = 2500;
        Caliber = 7.62;
        Psi = 55.0;

        if (waepon is SVDRifle || waepon is SVURifle || waepon is M110Rifle || waepon is M40A5Rifle) {
            Distance = 1800;
        }
        else if (waepon is VSSRifle || waepon is VSK94Rifle) {
            Distance = 800;
        }
        else if (waepon is VSSKRifle ) {
            Distance = 1000;
        }
        else if (waepon is SV98338Rifle || waepon is AWMRifle) {
            Distance = 2500;
        }
        else if (waepon is SV98Rifle ) {
            Distance = 2100;
        }
        else {
            Distance = 2001;
        }

        Bc.Altimeter(100.0, 0.0);
        Bc.bar_to_ait(1008.5697016717137, 15.0);
    }

    public BulletSegementPath[] Calc() {
        List<BulletSegementPath> ballisticPath = new List<BulletSegementPath>();
        // The arrays are reallocated on each call. Index 0 is never written, because sampling
        // starts at j = 1.
        Speed = new double[Distance];
        Time = new double[Distance];
        Energy = new double[Distance];
        Xx = new double[Distance];
        Yy = new double[Distance];
        Zz = new double[Distance];

        //Инициализация пули
        Bc.BulletSpeed = BulletSpeed;
        Bc.BulletUgol = BulletUgol;
        Bc.TargetAngle = TargetAngle;
        Bc.Bk = Bk;
        Bc.Drag = Drag;
        Bc.X = 0.0;
        // The start height sits Pricel/1000 below zero, so the launch sample's Yy equals that
        // offset.
        Bc.Y = 0.0 - Pricel / 1000.0;
        Bc.Z = 0.0;
        // The wind vector is split into a part along BulletShotDirection and a sideways part. vvX
        // is positive when the wind blows the same way as the shot, and vvZ takes its sign from
        // the y of the cross product. The dot product is read as a cosine, which holds when the
        // shot direction has unit length. Example: shot (1,0,0) and wind (0,0,5) give cos 0, sin 1
        // and a cross y of -1, so vvZ = -5 and vvX = 0.
        if (TabSpeedWindVector != null) {
            //Коптим расчет с учетом проекции ветра
            Vector3 windDirection = ((Vector3)TabSpeedWindVector).normalized;
            float cosWindForwardAngle = Math.Abs(Vector3.Dot(windDirection, BulletShotDirection));
            double sinWindForwardAngle = Math.Abs(Math.Sqrt( 1.0 - Math.Pow(cosWindForwardAngle, 2.0)));
            float windVectorForce = ((Vector3)TabSpeedWindVector).magnitude;
            Bc.vvY = 0.0;
            Bc.vvX = windVectorForce * cosWindForwardAngle;
            bool isForwardDirectWind = Vector3.Dot(BulletShotDirection, windDirection) > 0;
            if (Vector3.Cross(BulletShotDirection, windDirection).y < 0.0) {
                Bc.vvZ = (-1.0) * (windVectorForce * sinWindForwardAngle);
            } else {
                Bc.vvZ = (windVectorForce * sinWindForwardAngle);
            }
            if (isForwardDirectWind) {
                Bc.vvX = windVectorForce * cosWindForwardAngle;
            } else {
                Bc.vvX = (-1.0) * (windVectorForce * cosWindForwardAngle);
            }
        } else {
            //Старый рассчет
            Bc.vvZ = TabSpeedWind;
        }
        Bc.vY = 0.0;
        Bc.vZ = 0.0;
        Bc.T = 0.0;
        Bc.Dt = 0.001;
        Bc.Tvist = Tvist;
        Bc.Bm = Mass;
        Bc.Temper = Termometer;
        Bc.Bar = Bar;
        Bc.Psi = Psi;
        // SoundSpeed derives vX and vY from BulletSpeed and BulletUgol, so it must come after
        // those are set. AirMass needs Bar, Psi and Termometer, which are copied just above.
        Bc.SoundSpeed();
        Bc.AirMass();

        int step = 1;
        // Fills V and Be for the launch state, which the j = 1 sample records before any step.
        Bc.Energy();
        // Each pass records the current state and then steps until X reaches j. Sample j therefore
        // holds the state where X first reached j − 1, which is why its Distance is j − 1. Once T
        // exceeds 10, both loops stop and the result can be shorter than Distance − 1.
        for (int j = step; j < Distance; j += step) {
            {
                Xx[j] = Bc.X;
                Yy[j] = Bc.Y * -1.0;
                Zz[j] = Bc.Z;
                Speed[j] = Bc.V;
                Time[j] = Bc.T;
                Energy[j] = Bc.Be;

                if (j >= 1) {
                    Vector3 gravityDirection = Vector3.down;

                    float distance = j - 1;
                    Vector3 crossPosidion;
                    // The side vector flips with the sign of Zz, so the absolute offset lands on
                    // the side that matches that sign. With shot (1,0,0), a positive Zz moves the
                    // point toward −z. Yy grows downward, so gravityDirection * Yy lowers the
                    // point.
                    if (Zz[j] > 0.0) {
                        crossPosidion = Vector3.Cross(BulletShotDirection, Vector3.down).normalized;
                    } else {
                        crossPosidion = Vector3.Cross(BulletShotDirection, Vector3.up).normalized;
                    }
                    Vector3 segementPosition = BulletStartPosition + BulletShotDirection * (float)Xx[j] + gravityDirection * (float)Yy[j] + crossPosidion * Math.Abs((float)Zz[j]);

                    double verticalDerivationMill = 0.0;
                    // Xx > 0 skips the launch sample, where the range is 0. Example: Yy 0.5 at Xx
                    // 500 gives 1.0 mill, and with VerticalClickPrice 0.1 that is VClick 10.
                    if (Xx[j] > 0.0) {
                        verticalDerivationMill = ((Yy[j] * 1000) / Xx[j]);
                    }
                    double horizontalDerivationMill = 0.0;
                    if (Xx[j] > 0.0) {
                        horizontalDerivationMill = (Zz[j] * 1000.0) / Xx[j];
                    }

                    //Вычисление отклонения ветром
                    double horizontalDeflection = Time[j] * 138.88888549804688;
                    double horizontalDeflectionMill = 0.0;
                    if (Xx[j] > 0.0) {
                        horizontalDeflectionMill = (horizontalDeflection * 10.0) / Xx[j];
                    }

                    // Convert.ToInt32 rounds to the nearest integer, with ties going to even. The
                    // click prices must be non-zero, because an infinite or NaN quotient makes
                    // Convert.ToInt32 throw OverflowException.
                    BulletSegementPath pathPoint = new BulletSegementPath {
                        Distance = distance,
                        Point = segementPosition,
                        Energy = Energy[j],
                        Speed = Speed[j],
                        Time = TimeSpan.FromMilliseconds(Time[j] * 1000.0),
                        VMil = verticalDerivationMill,
                        HMil = horizontalDerivationMill,
                        VClick = Convert.ToInt32(verticalDerivationMill / VerticalClickPrice),
                        HClick = Convert.ToInt32(horizontalDerivationMill / HorizontalClickPrice),

                        DistancAccurate = Xx[j],
                        Drop = Yy[j],
                        HorizontalDeflection = horizontalDeflection,
                        HorizontalDeflectionMill = horizontalDeflectionMill,
                        HorizontalDeflectionClick = Convert.ToInt32(horizontalDeflectionMill / HorizontalClickPrice),
                        HorizontalOffset = Zz[j]
                    };

                    ballisticPath.Add(pathPoint);
                }

                // Each Integral step moves X by about vX × 0.001. The T > 10 check ends stepping
                // when X never reaches j.
                while (Bc.X < j) {
                    Bc.Integral();
                    if (Bc.T > 10.0) {
                        break;
                    }
                }
                if (Bc.T > 10.0) {
                    break;
                }
            }
        }
        return ballisticPath.ToArray();
    }

    /// <summary>
    /// Resets Bc's position, time and launch velocity in the same way as Calc, but fixes Bar at
    /// 1000.05 and leaves TargetAngle and the wind as they are. It then steps at least once, and
    /// keeps stepping until X passes dist or T exceeds 10. The returned Bc.Y includes the
    /// −Pricel/1000 start offset and is negative below zero.
    /// </summary>
    public double PoiskUgol(double dist) {
        Bc.BulletSpeed = BulletSpeed;
        Bc.BulletUgol = BulletUgol;
        Bc.Bk = Bk;
        Bc.Drag = Drag;
        Bc.X = 0.0;
        Bc.Y = 0.0 - Pricel / 1000.0;
        Bc.Z = 0.0;
        Bc.vY = 0.0;
        Bc.vZ = 0.0;
        Bc.T = 0.0;
        Bc.Dt = 0.001;
        Bc.Tvist = Tvist;
        Bc.Temper = Termometer;
        Bc.Bar = 1000.05;
        Bc.SoundSpeed();
        Bc.AirMass();
        do {
            Bc.Integral();
        } while (Bc.T <= 10.0 && Bc.X <= dist);
        return Bc.Y;
    }
}
