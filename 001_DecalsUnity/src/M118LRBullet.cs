/*
 * Gives one cartridge's ballistic constants to the rifles that assign it as Bullet; the getters
 * expose protected fields with no computation.
 */
using UnityEngine;

public class M118LRBullet : IBullet
{
    public double BulletSpeed
    {
        get
        {
            return _bulletSpeed;
        }
    }
    protected double _bulletSpeed = 783;


    public double BulletMass
    {
        get
        {
            return _bulletMass;
        }
    }
    /// <summary>
    /// Shared by M110Rifle, M40A5Rifle and ORSIS308Rifle, so a change moves all three recoil
    /// values; with rifle mass 7.26 the M110 gets 0.5 × 7.83² × 10.76² / 7260 × 100 ≈ 48.9.
    /// </summary>
    protected double _bulletMass = 10.76;

    public double BulletBallisticFactor
    {
        get
        {
            return _bulletBallisticFactor;
        }
    }
    protected double _bulletBallisticFactor = 0.495;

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
    protected string _name = "M118LR";
}
