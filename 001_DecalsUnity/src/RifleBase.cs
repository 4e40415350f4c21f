/*
 * Abstract rifle model that turns scope adjustments and aim state into a fired shot. Concrete
 * rifles supply the click rules through the four abstract Get*Click methods, and HorizontalClick
 * and VerticalClick store both the adjusted count and its real value. Shot reads only the real
 * values. It takes a bullet from the shared WeaponState.Ammunition and builds a direction from the
 * camera, the scope correction and a random accuracy spread. It then predicts the path with
 * Ballistic or with fixed straight segments in arcade mode, records it in LastShoting, updates the
 * static Level shot flags and reports the resulting RifleState. When mapped vertical correction is
 * used, FillVerticalCorrectionMap must run after DropDownTable is set.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public abstract class RifleBase : IConcreteRifle, IWeapon
{
    /// <summary>
    /// Backing field for NetorkShotinProvider, which fills it lazily on first read.
    /// </summary>
    private IGetShotting _netorkShotinProvider;
    /// <summary>
    /// Camera cached by Shot on first use and looked up again only while it is null.
    /// </summary>
    private Camera m_MainCamera;

    /// <summary>
    /// One generator per rifle supplies the three random draws of the accuracy spread in Shot.
    /// </summary>
    private readonly System.Random _accuracyRandom = new System.Random();

    /// <summary>
    /// Returns the new vertical count from the current count and the requested change; any
    /// clamping, for example to MinVerticalClick or MaxVerticalClick, belongs to the
    /// implementation.
    /// </summary>
    public abstract int GetVerticalClick(int currentClick, int click);

    public abstract int GetHorizontalClick(int currentClick, int click);

    /// <summary>
    /// Maps a stored click count to the value Shot actually uses to compute the angle.
    /// </summary>
    public abstract int GetVerticalClickReal(int currentClick);

    public abstract int GetHorizontalClickReal(int currentClick);

    public bool IsBigCaliber { get; set; }

    public bool IsSilencer { get; set; }

    public string RifleEffectiveRange { get; set; }

    public int AutoFireRate { get; set; }

    public bool IsEnableAutoShooting { get; set; }

    public bool IsAllowAutoShooting { get; set; }

    public float Recoil { get; protected set; }

    public int HorizontalClickCount { get; set; }

    public int VerticalClickCount { get; set; }

    public int HorizontalClickCountReal { get; set; }

    public int VerticalClickCountReal { get; set; }

    /// <summary>
    /// Order matters: the real count is derived from the count just updated, which keeps both in
    /// step. Shot uses only HorizontalClickCountReal.
    /// </summary>
    public virtual void HorizontalClick(int click)
    {
        HorizontalClickCount = GetHorizontalClick(HorizontalClickCount, click);
        HorizontalClickCountReal = GetHorizontalClickReal(HorizontalClickCount);
    }

    /// <summary>
    /// Same pattern for the vertical axis; VerticalClickCountReal also serves as the key into
    /// VerticalCorrectionMap in Shot.
    /// </summary>
    public virtual void VerticalClick(int click)
    {
        VerticalClickCount = GetVerticalClick(VerticalClickCount, click);
        VerticalClickCountReal = GetVerticalClickReal(VerticalClickCount);
    }    
    /// <summary>
    /// Fires one bullet. Nothing is fired and OutOfAmmo is returned when no entry with a non-zero
    /// key holds bullets. Otherwise the bullet is popped, its path is computed and recorded, Level
    /// is updated and the state is chosen from what ammunition remains.
    /// </summary>
    public RifleState Shot()
    {
        // Placeholder with key 0 and an empty stack, so the check below returns OutOfAmmo when no
        // entry has bullets.
        var ammoInfo = new AmmoInfo {Key = 0, Bullets = new Stack<IBullet>()};

        // Picks the first non-empty entry in enumeration order; that ammo type is the one fired.
        foreach (var p in WeaponState.Ammunition.Ammo)
        {
            if (p.Value.Count > 0)
            {
                ammoInfo = new AmmoInfo { Key = p.Key, Bullets = p.Value };

                break;
            }
        }

        // Key 0 counts as no ammo even when its stack holds bullets.
        if (ammoInfo.Key == 0 || ammoInfo.Bullets == null || ammoInfo.Bullets.Count <= 0)
            return RifleState.OutOfAmmo;

        IBullet bullet = ammoInfo.Bullets.Pop();

        // True when this pop emptied the stack of the type just fired; it decides ForReload at the
        // end.
        var isAmmoExhausted = ammoInfo.Bullets.Count == 0;

        // Selects the first non-empty entry again after the pop. If none is left, ammoInfo keeps
        // the emptied stack, and the final check then returns OutOfAmmo.
        foreach (var p in WeaponState.Ammunition.Ammo)
        {
            if (p.Value.Count > 0)
            {
                ammoInfo = new AmmoInfo {Key = p.Key, Bullets = p.Value};

                break;
            }
        }

        // Tries Camera.main first, then the object tagged MainCamera; the result is cached in
        // m_MainCamera.
        if (m_MainCamera == null)
        {
            m_MainCamera = Camera.main;

            if (m_MainCamera == null)
            {
                var go = GameObject.FindGameObjectWithTag("MainCamera");

                if (go != null)
                {
                    m_MainCamera = go.GetComponent<Camera>();
                }
            }
        }

        Vector3 dir = m_MainCamera.transform.forward;

        // The TRS matrix below holds only a translation of dir*RifleLength, so position is the
        // camera position moved RifleLength along the view. The base yAngle is real vertical
        // clicks × VerticalClickPrice × 0.001, used as radians. Example: 10 clicks at price 0.1
        // give 0.001 rad, about 0.057°.
        dir.Normalize();

        // Вычисление матрицы преобразования
        Matrix4x4 mat = Matrix4x4.TRS(dir * RifleLength, Quaternion.identity, Vector3.one);

        // Полоение камеры
        Vector3 position = mat.MultiplyPoint3x4(m_MainCamera.transform.position);

        // Преобразования осей прицела
        float yAngle = (float)(VerticalClickCountReal * VerticalClickPrice * 0.001f);

        // Precedence: the mapped correction wins, then auto-correction when it is both enabled and
        // on, else the linear value above. The real click count must be a key of
        // VerticalCorrectionMap, for example 0 to 17 as filled by FillVerticalCorrectionMap. The
        // Dictionary indexer throws KeyNotFoundException for an absent key.
        if (IsMapedVerticalCorrection)
        {
            yAngle = (float)(VerticalCorrectionMap[VerticalClickCountReal] * VerticalClickPrice * 0.001f);
         }
        else if (IsAutoCorrectionEnable && IsAutoCorrectionOn)//применяем автоматическую подстройку
        {
            // Keyed by the float CurrentIncreaseRate, which must exactly equal a key in
            // CurrentIncreaseRateToCorrection.
            yAngle = (float)(CurrentIncreaseRateToCorrection[CurrentIncreaseRate] * VerticalClickPrice * 0.001f);
        }
     
        // Horizontal axis perpendicular to the view; rotating about it tilts the shot up or down
        // by yAngle.
        Vector3 axis = Vector3.Cross(dir, Vector3.up);

        mat = Matrix4x4.TRS(Vector3.zero, Quaternion.AngleAxis(yAngle * Mathf.Rad2Deg, axis), Vector3.one);

        var zeroDirection = mat.MultiplyPoint3x4(dir);

         // The horizontal angle uses the same click × price × 0.001 scaling, with its sign flipped
         // before the rotation about f.
         float xAngle = (float)(-HorizontalClickCountReal * HorizontalClickPrice * 0.001f);

         // f is perpendicular to both the elevated direction and the horizontal axis, so rotating
         // about it swings the shot sideways.
         Vector3 f = Vector3.Cross(zeroDirection, axis);
 
         mat = Matrix4x4.TRS(Vector3.zero, Quaternion.AngleAxis(xAngle * Mathf.Rad2Deg, f), Vector3.one);

         zeroDirection = mat.MultiplyPoint3x4(zeroDirection);

        //добавляем эмуляцию точности

        float accuracyAngle = Mathf.Deg2Rad * (float)(RifleAccuracy * 360.0 / (21600));
     
        // The accuracy angle above is RifleAccuracy × 360/21600 degrees, which is RifleAccuracy/60
        // degrees: the value is read as minutes of angle and converted to radians. For example, 1
        // gives about 0.00029 rad. fi is a random whole angle from 1 to 180 degrees.
        float fi = (float)(_accuracyRandom.Next(180)+1);

        // A vector perpendicular to the shot direction, used as the starting tilt axis.
        var zero = Vector3.Cross(zeroDirection, Vector3.down);

        var sign = (_accuracyRandom.Next(0, 2) == 1);

        var baseAngle = Mathf.Deg2Rad * fi;

        // Rotating that vector about the shot direction by fi, with a 50/50 sign, gives a random
        // tilt axis around the shot, so the spread can fall on any side.
        mat = Matrix4x4.TRS(Vector3.zero, Quaternion.AngleAxis(sign ? baseAngle * Mathf.Rad2Deg : -baseAngle * Mathf.Rad2Deg, zeroDirection), Vector3.one);

        zero = mat.MultiplyPoint3x4(zero);

        // Next(100) yields 0 to 99, so the tilt is 0 to 99% of accuracyAngle. Example: accuracy 1
        // and a draw of 50 give about 0.000145 rad.
        var random = _accuracyRandom.Next(100); 

        var rotateAngle = (accuracyAngle * random) / 100;

        mat = Matrix4x4.TRS(Vector3.zero, Quaternion.AngleAxis(rotateAngle * Mathf.Rad2Deg, zero), Vector3.one);

        // Final scope-based direction; the hip-fire branch below can replace it.
        zeroDirection = mat.MultiplyPoint3x4(zeroDirection);


        //вычисляем углы для дистанционной подсветки

        var plain = new Vector3(dir.x,0,dir.z);

        // For a unit dir, the dot with its normalized horizontal projection equals cos of the
        // elevation. It is clamped to 1 so Acos never gets a value above 1 from float error.
        float vectorsUgol = Mathf.Abs(Vector3.Dot(dir, plain.normalized));

        if (vectorsUgol > 1.0f) vectorsUgol = 1.0f;      

        // 57.29578 converts radians to degrees, giving an elevation from 0 to 90. When dir is
        // vertical, plain is zero and normalizes to zero, so the dot is 0 and the angle is 90.
        float distanceHorizontalGrade = 57.29578f * Mathf.Acos(vectorsUgol);

        // The sign follows dir.y: looking up gives a positive angle, looking down a negative one.
        // It uses the raw camera forward, not the corrected direction. WeaponState.Environment
        // must be set or this throws.
        WeaponState.Environment.TargetAngle = dir.y >= 0 ? distanceHorizontalGrade : -distanceHorizontalGrade;


        var startPoint = position;

        if (GameSettings.IsArcade)
        {
            //стрелять из основной камеры
            startPoint = position;
        }

        var direction = zeroDirection;

        // Hip fire starts from the object tagged Rifle. When an AimControl object named Arms
        // exists and BulletStartPoint is found, start and direction come from the start and end
        // markers instead, which discards the scope correction and spread computed above.
        if (!WeaponState.IsAiming)
        {
            var phantom = GameObject.FindGameObjectWithTag("Rifle");
            //расчет начальной точки для прицела
            startPoint = phantom.transform.position;

            var bodys = GameObject.FindGameObjectsWithTag("AimControl");

            foreach (var body in bodys)
            {
                if (body != null)
                {
                    if (body.name == "Arms")
                    {
                        var startPointNoAim = GameObject.FindGameObjectWithTag("BulletStartPoint");
                        var endPointNoAim = GameObject.FindGameObjectWithTag("BulletEndPoint");

                        if (startPointNoAim != null)
                        {
                            startPoint = startPointNoAim.transform.position;
                            direction = (endPointNoAim.transform.position - startPoint).normalized;
                        }
                    }
                }
            }
        }

        //Прогнозируем полет пули
        BulletSegementPath[] points;

        // Non-arcade shots run the ballistic model: the aimed variant only when IsShoting and
        // aiming both hold, otherwise the hip-shot variant. Either way the network provider,
        // single-player by default, receives the start point and direction.
        if (!GameSettings.IsArcade)
        {
            if (IsShoting && WeaponState.IsAiming)
            {
                points = Ballistic.CalculateBallisticForShot(bullet, this, WeaponState.Environment, startPoint, direction);
            }
            else
            {
                points = Ballistic.CalculateBallisticForHipShot(bullet, this, WeaponState.Environment, startPoint, direction);
            }
            NetorkShotinProvider.Shot(startPoint, direction);
        }
        else
        {
            // Arcade shots skip ballistics and use straight-line points with Time in milliseconds
            // equal to distance/100, for example 1500 units at 15 ms. Only the furthest distance
            // changes per rifle: 600 for VSS/VSK94, 800 for VSSK, 1800 for SV98 and ORSIS300/308,
            // 2500 for SV98338, AWM and ORSIS338, and 1500 otherwise.
            switch (WeaponState.CurrentRifleType)
            {
                case RiflesEnum.SVD:
                    {
                        points = new[]
                {
                    new BulletSegementPath {Point = startPoint + direction*0f, Time = TimeSpan.FromMilliseconds(0)},
                    new BulletSegementPath {Point = startPoint + direction*200f, Time = TimeSpan.FromMilliseconds(2)},
                    new BulletSegementPath {Point = startPoint + direction*400f, Time = TimeSpan.FromMilliseconds(4)},
                    new BulletSegementPath {Point = startPoint + direction*600f, Time = TimeSpan.FromMilliseconds(6)},
                    new BulletSegementPath {Point = startPoint + direction*800f, Time = TimeSpan.FromMilliseconds(8)},
                    new BulletSegementPath {Point = startPoint + direction*1000f, Time = TimeSpan.FromMilliseconds(10)},
                    new BulletSegementPath {Point = startPoint + direction*1500f, Time = TimeSpan.FromMilliseconds(15)},
                };
                        break;
                    }
                case RiflesEnum.VSS:
                case RiflesEnum.VSK94:
                    {
                        points = new[]
                {
                    new BulletSegementPath {Point = startPoint,Time = TimeSpan.FromMilliseconds(0)},
                    new BulletSegementPath {Point = startPoint + direction*200f,Time = TimeSpan.FromMilliseconds(2)},
                    new BulletSegementPath {Point = startPoint + direction*400f,Time = TimeSpan.FromMilliseconds(4)},
                    new BulletSegementPath {Point = startPoint + direction*600f,Time = TimeSpan.FromMilliseconds(6)},
                };
                        break;
                    }
                case RiflesEnum.VSSK:
                    {
                        points = new[]
                {
                    new BulletSegementPath {Point = startPoint,Time = TimeSpan.FromMilliseconds(0)},
                    new BulletSegementPath {Point = startPoint + direction*200f,Time = TimeSpan.FromMilliseconds(2)},
                    new BulletSegementPath {Point = startPoint + direction*400f,Time = TimeSpan.FromMilliseconds(4)},
                    new BulletSegementPath {Point = startPoint + direction*600f,Time = TimeSpan.FromMilliseconds(6)},
                    new BulletSegementPath {Point = startPoint + direction*800f,Time = TimeSpan.FromMilliseconds(8)},
                };
                        break;
                    }
                case RiflesEnum.SVU:
                    {
                        points = new[]
                {
                    new BulletSegementPath {Point = startPoint + direction*0f,Time = TimeSpan.FromMilliseconds(0)},
                    new BulletSegementPath {Point = startPoint + direction*200f,Time = TimeSpan.FromMilliseconds(2)},
                    new BulletSegementPath {Point = startPoint + direction*400f,Time = TimeSpan.FromMilliseconds(4)},
                    new BulletSegementPath {Point = startPoint + direction*600f,Time = TimeSpan.FromMilliseconds(6)},
                    new BulletSegementPath {Point = startPoint + direction*800f,Time = TimeSpan.FromMilliseconds(8)},
                    new BulletSegementPath {Point = startPoint + direction*1000f,Time = TimeSpan.FromMilliseconds(10)},
                    new BulletSegementPath {Point = startPoint + direction*1500f,Time = TimeSpan.FromMilliseconds(15)},
                };
                        break;
                    }
                case RiflesEnum.SV98:
                    {
                        points = new[]
                {
                    new BulletSegementPath {Point = startPoint + direction*0f,Time = TimeSpan.FromMilliseconds(0)},
                    new BulletSegementPath {Point = startPoint + direction*200f,Time = TimeSpan.FromMilliseconds(2)},
                    new BulletSegementPath {Point = startPoint + direction*400f,Time = TimeSpan.FromMilliseconds(4)},
                    new BulletSegementPath {Point = startPoint + direction*600f,Time = TimeSpan.FromMilliseconds(6)},
                    new BulletSegementPath {Point = startPoint + direction*800f,Time = TimeSpan.FromMilliseconds(8)},
                    new BulletSegementPath {Point = startPoint + direction*1000f,Time = TimeSpan.FromMilliseconds(10)},
                    new BulletSegementPath {Point = startPoint + direction*1500f,Time = TimeSpan.FromMilliseconds(15)},
                    new BulletSegementPath {Point = startPoint + direction*1800f,Time = TimeSpan.FromMilliseconds(18)},
                };
                        break;
                    }
                case RiflesEnum.SV98338:
                case RiflesEnum.AWM:
                    {
                        points = new[]
                {
                    new BulletSegementPath {Point = startPoint + direction*0f,Time = TimeSpan.FromMilliseconds(0)},
                    new BulletSegementPath {Point = startPoint + direction*200f,Time = TimeSpan.FromMilliseconds(2)},
                    new BulletSegementPath {Point = startPoint + direction*400f,Time = TimeSpan.FromMilliseconds(4)},
                    new BulletSegementPath {Point = startPoint + direction*600f,Time = TimeSpan.FromMilliseconds(6)},
                    new BulletSegementPath {Point = startPoint + direction*800f,Time = TimeSpan.FromMilliseconds(8)},
                    new BulletSegementPath {Point = startPoint + direction*1000f,Time = TimeSpan.FromMilliseconds(10)},
                    new BulletSegementPath {Point = startPoint + direction*1500f,Time = TimeSpan.FromMilliseconds(15)},
                    new BulletSegementPath {Point = startPoint + direction*2000f,Time = TimeSpan.FromMilliseconds(20)},
                    new BulletSegementPath {Point = startPoint + direction*2500f,Time = TimeSpan.FromMilliseconds(25)},
                };
                        break;
                    }
                case RiflesEnum.M110SASS:
                case RiflesEnum.M40A5:
                    {
                        points = new[]
                {
                    new BulletSegementPath {Point = startPoint + direction*0f,Time = TimeSpan.FromMilliseconds(0)},
                    new BulletSegementPath {Point = startPoint + direction*200f,Time = TimeSpan.FromMilliseconds(2)},
                    new BulletSegementPath {Point = startPoint + direction*400f,Time = TimeSpan.FromMilliseconds(4)},
                    new BulletSegementPath {Point = startPoint + direction*600f,Time = TimeSpan.FromMilliseconds(6)},
                    new BulletSegementPath {Point = startPoint + direction*800f,Time = TimeSpan.FromMilliseconds(8)},
                    new BulletSegementPath {Point = startPoint + direction*1000f,Time = TimeSpan.FromMilliseconds(10)},
                    new BulletSegementPath {Point = startPoint + direction*1500f,Time = TimeSpan.FromMilliseconds(15)},
                };
                        break;
                    }
                case RiflesEnum.ORSIS300:
                case RiflesEnum.ORSIS308:
                    {
                        points = new[]
                {
                    new BulletSegementPath {Point = startPoint + direction*0f,Time = TimeSpan.FromMilliseconds(0)},
                    new BulletSegementPath {Point = startPoint + direction*200f,Time = TimeSpan.FromMilliseconds(2)},
                    new BulletSegementPath {Point = startPoint + direction*400f,Time = TimeSpan.FromMilliseconds(4)},
                    new BulletSegementPath {Point = startPoint + direction*600f,Time = TimeSpan.FromMilliseconds(6)},
                    new BulletSegementPath {Point = startPoint + direction*800f,Time = TimeSpan.FromMilliseconds(8)},
                    new BulletSegementPath {Point = startPoint + direction*1000f,Time = TimeSpan.FromMilliseconds(10)},
                    new BulletSegementPath {Point = startPoint + direction*1500f,Time = TimeSpan.FromMilliseconds(15)},
                    new BulletSegementPath {Point = startPoint + direction*1800f,Time = TimeSpan.FromMilliseconds(18)},
                };
                        break;
                    }
                case RiflesEnum.ORSIS338:
                    {
                        points = new[]
                {
                    new BulletSegementPath {Point = startPoint + direction*0f,Time = TimeSpan.FromMilliseconds(0)},
                    new BulletSegementPath {Point = startPoint + direction*200f,Time = TimeSpan.FromMilliseconds(2)},
                    new BulletSegementPath {Point = startPoint + direction*400f,Time = TimeSpan.FromMilliseconds(4)},
                    new BulletSegementPath {Point = startPoint + direction*600f,Time = TimeSpan.FromMilliseconds(6)},
                    new BulletSegementPath {Point = startPoint + direction*800f,Time = TimeSpan.FromMilliseconds(8)},
                    new BulletSegementPath {Point = startPoint + direction*1000f,Time = TimeSpan.FromMilliseconds(10)},
                    new BulletSegementPath {Point = startPoint + direction*1500f,Time = TimeSpan.FromMilliseconds(15)},
                    new BulletSegementPath {Point = startPoint + direction*2000f,Time = TimeSpan.FromMilliseconds(20)},
                    new BulletSegementPath {Point = startPoint + direction*2500f,Time = TimeSpan.FromMilliseconds(25)},
                };
                        break;
                    }
                default:
                    {
                        points = new[]
                {
                    new BulletSegementPath {Point = startPoint + direction*0f,Time = TimeSpan.FromMilliseconds(0)},
                    new BulletSegementPath {Point = startPoint + direction*200f,Time = TimeSpan.FromMilliseconds(2)},
                    new BulletSegementPath {Point = startPoint + direction*400f,Time = TimeSpan.FromMilliseconds(4)},
                    new BulletSegementPath {Point = startPoint + direction*600f,Time = TimeSpan.FromMilliseconds(6)},
                    new BulletSegementPath {Point = startPoint + direction*800f,Time = TimeSpan.FromMilliseconds(8)},
                    new BulletSegementPath {Point = startPoint + direction*1000f,Time = TimeSpan.FromMilliseconds(10)},
                    new BulletSegementPath {Point = startPoint + direction*1500f,Time = TimeSpan.FromMilliseconds(15)},
                };
                        break;
                    }

            }
        }

         // Every fired shot's path array is appended to LastShoting.
         _lastShoting.Add(points);

        // was shot increment count
        Level.ShotCount++;

         // Sets IsBigShot for rifles without a silencer and IsSilencerShot otherwise; neither flag
         // is cleared here.
         if (!IsSilencer)
             Level.IsBigShot = true;
         else Level.IsSilencerShot = true;

        // Records the raw camera forward, not the corrected shot direction.
        Level.LastShotDirection = m_MainCamera.transform.forward;
       
        // Checks the entry selected again after the pop: OutOfAmmo when no type has bullets left,
        // even though this shot was fired. Example: a single type holding 1 bullet is emptied, the
        // second selection finds nothing, and OutOfAmmo results.
        if (ammoInfo.Key == 0 || ammoInfo.Bullets == null || ammoInfo.Bullets.Count <= 0)
            return RifleState.OutOfAmmo;
     
        // ForReload when the fired type is now empty but another type still has bullets. Example:
        // A has 1 and B has 5, so firing A returns ForReload.
        if (isAmmoExhausted)
            return RifleState.ForReload;

        // Shot when the fired type still has bullets.
        return RifleState.Shot;
    }


    /// <summary>
    /// Empty hook that derived rifles may override.
    /// </summary>
    public virtual void TriggerClick(float handle)
    {
    }

    

    public BulletSegementPath[] DropDownTable { get; set; }

    public BulletSegementPath[] DropDownTableWind { get; set; }

    public IShotEnvironment DropDownTableEnvironment { get; set; }

    public Dictionary<int, double> VerticalCorrectionMap { get; set; }

    public bool IsMapedVerticalCorrection { get; set; }

    public bool IsZoomedScope { get; set; }

    public bool IsAutoCorrectionEnable { get; set; }

    public bool IsAutoCorrectionOn { get; set; }

    /// <summary>
    /// Empty hook that derived rifles may override.
    /// </summary>
    public virtual void Aim()
    {
    }

    public int DropDownTableStep { get; set; }

    public string SniperNote { get; private set; }

    public int DropDownTableBeginRange { get; set; }

    /// <summary>
    /// Fills CurrentIncreaseRateToCorrection for the rifles with an auto-correction table; the
    /// others have nothing to fill.
    /// </summary>
    public virtual void FillAutoCorrectionInfo()
    {
    }

    /// <summary>
    /// Builds a map from setting index 0 to 17 to VClick values read from DropDownTable at indices
    /// 99, 199, 299, then every 50 up to 999; index 0 maps to 0. DropDownTable must have at least
    /// 1000 entries, otherwise the indexing throws. The map is filled into a new dictionary and
    /// assigned only at the end, so a failure leaves the previous map in place. Example: real count
    /// 5 reads DropDownTable[399].VClick.
    /// </summary>
    public virtual void FillVerticalCorrectionMap()
    {
        Dictionary<int, double> updated = new Dictionary<int, double>();

        updated.Add(0, 0);
       
        updated.Add(1 , DropDownTable[99].VClick);
        updated.Add(2, DropDownTable[199].VClick);
        updated.Add(3, DropDownTable[299].VClick);
        updated.Add(4, DropDownTable[349].VClick);

        updated.Add(5, DropDownTable[399].VClick);
        updated.Add(6, DropDownTable[449].VClick);
        updated.Add(7, DropDownTable[499].VClick);
        updated.Add(8, DropDownTable[549].VClick);
        updated.Add(9, DropDownTable[599].VClick);
        updated.Add(10, DropDownTable[649].VClick);
        updated.Add(11, DropDownTable[699].VClick);
        updated.Add(12, DropDownTable[749].VClick);
        updated.Add(13, DropDownTable[799].VClick);
        updated.Add(14, DropDownTable[849].VClick);
        updated.Add(15, DropDownTable[899].VClick);
        updated.Add(16, DropDownTable[949].VClick);
        updated.Add(17, DropDownTable[999].VClick);

        VerticalCorrectionMap = updated;
    }

    public bool IsShoting { get; set; }

    public double RifleCaliber { get; set; }

    public string RifleCaliberString { get; set; }

    protected string RifleCaliberForPurchase { get; set; }

    public double RiflePricelHeigth { get; set; }

    public double RifleDistanceShot { get; set; }

    public int RifleClickShot { get; set; }

    public double RifleTvist { get; set; }

    /// <summary>
    /// Read in Shot as minutes of angle for the random spread.
    /// </summary>
    public double RifleAccuracy { get; set; }

    public DerivationDirection DerivationDirection { get; set; }

    public IBullet Bullet { get; set; }

    /// <summary>
    /// Scale per vertical click in Shot's angle formula, together with the factor 0.001.
    /// </summary>
    public double VerticalClickPrice { get; set; }

    public double HorizontalClickPrice { get; set; }

    public int MaxVerticalClick { get; set; }

    public int MinVerticalClick { get; set; }

    public int MaxHorizontalClick { get; set; }

    public int MagazineСapacity { get; set; }

    public int FireRate { get; set; }

    /// <summary>
    /// Only the list reference is read-only; callers can still change its contents.
    /// </summary>
    public List<float> IncreaseRate
    {
        get { return _increaseRate; }
    }

    public float CurrentIncreaseRate { get; set; }

    /// <summary>
    /// Correction values keyed by increase rate; Shot reads them when auto-correction applies.
    /// </summary>
    public Dictionary<float, double> CurrentIncreaseRateToCorrection { get; set; }

    public int MaxShotDistance { get; set; }

    public float Mass { get; set; }

    /// <summary>
    /// Distance the start point is moved in front of the camera in Shot.
    /// </summary>
    public float RifleLength { get; set; }

    /// <summary>
    /// Creates a SinglePlayerGetShotting on first read if none was assigned; assigning null makes
    /// the next read create a new one.
    /// </summary>
    public IGetShotting NetorkShotinProvider
    {
        get
        {
            if (_netorkShotinProvider == null)
            {
                _netorkShotinProvider = new SinglePlayerGetShotting();
            }
            return _netorkShotinProvider;
        }
        set { _netorkShotinProvider = value; }
    }

    /// <summary>
    /// Shot appends to this list; the setter replaces the list itself.
    /// </summary>
    public List<BulletSegementPath[]> LastShoting
    {
        get { return _lastShoting; }
        set { _lastShoting = value; }
    }

    private readonly List<float> _increaseRate = new List<float>();

    private List<BulletSegementPath[]> _lastShoting = new List<BulletSegementPath[]>();

    protected RifleBase()
    {
    }
}
