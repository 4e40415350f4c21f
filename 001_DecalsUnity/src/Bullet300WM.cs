/*
 * Supplies fixed ballistic data for one cartridge through IBullet: each getter returns a protected
 * field set by its initializer, and nothing in this class changes those fields afterwards.
 */
using UnityEngine;

public class Bullet300WM : IBullet
{
    public double BulletSpeed
    {
        get
        {
            return _bulletSpeed;
        }
    }
    /// <summary>
    /// Enters ORSIS300Rifle's Recoil squared after division by 100: with mass 11.66 and rifle mass
    /// 6.3, 0.5 × 9.2² × 11.66² / 6300 × 100 gives about 91.3.
    /// </summary>
    protected double _bulletSpeed = 920;

    public double BulletMass
    {
        get
        {
            return _bulletMass;
        }
    }
    protected double _bulletMass = 11.66;

    public double BulletBallisticFactor
    {
        get
        {
            return _bulletBallisticFactor;
        }
    }
    protected double _bulletBallisticFactor = 0.51;

    public string BulletDrag
    {
        get
        {
            return _bulletDrag;
        }
    }
    protected string _bulletDrag = "G1";

    public float BulletRadius
    {
        get
        {
            return _bulletRadius;
        }
    }
    protected float _bulletRadius = 0.004f;

    public float BulletLength
    {
        get
        {
            return _bulletLength;
        }
    }
    protected float _bulletLength = 0.033f;

    public string Name
    {
        get
        {
            return _name;
        }
    }
    protected string _name = "300WM";
}
