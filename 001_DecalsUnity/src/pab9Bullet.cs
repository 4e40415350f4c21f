/*
 * Exposes one projectile's constants through IBullet; each getter returns a protected field
 * assigned by its initializer, and nothing here recomputes it.
 */
using UnityEngine;

public class pab9Bullet : IBullet
{
    public double BulletSpeed
    {
        get
        {
            return _bulletSpeed;
        }
    }
    /// <summary>
    /// None of the fields is readonly, so a subclass can overwrite a value, and the getters would
    /// then report the new one.
    /// </summary>
    protected double _bulletSpeed = 310;

    public double BulletMass
    {
        get
        {
            return _bulletMass;
        }
    }
    protected double _bulletMass = 17.3;

    public double BulletBallisticFactor
    {
        get
        {
            return _bulletBallisticFactor;
        }
    }
    protected double _bulletBallisticFactor = 0.4;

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
    /// <summary>
    /// Radius and length are float and the other numbers double, as the implemented IBullet members
    /// require.
    /// </summary>
    protected float _bulletRadius = 0.005f;

    public float BulletLength
    {
        get
        {
            return _bulletLength;
        }
    }

    protected float _bulletLength = 0.056f;

    public string Name
    {
        get
        {
            return _name;
        }
    }
    protected string _name = "ПАБ-9";
}
