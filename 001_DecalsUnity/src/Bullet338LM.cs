/*
 * Holds constant cartridge figures behind the IBullet getters; each property reads a protected
 * field that is not readonly, so only a subclass could alter a value.
 */
using UnityEngine;

public class Bullet338LM : IBullet
{
    public double BulletSpeed
    {
        get
        {
            return _bulletSpeed;
        }
    }
    protected double _bulletSpeed = 914;

    public double BulletMass
    {
        get
        {
            return _bulletMass;
        }
    }
    /// <summary>
    /// Mass appears squared in ORSIS338Rifle's Recoil: 0.5 × 9.14² × 16.2² / 6500 × 100 ≈ 168.6.
    /// </summary>
    protected double _bulletMass = 16.2;

    public double BulletBallisticFactor
    {
        get
        {
            return _bulletBallisticFactor;
        }
    }
    protected double _bulletBallisticFactor = 0.63;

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
    /// <summary>
    /// Radius and length are float while the other numeric members are double, as the IBullet
    /// members they implement require.
    /// </summary>
    protected float _bulletLength = 0.032f;

    public string Name
    {
        get
        {
            return _name;
        }
    }
    protected string _name = "338LM";
}
