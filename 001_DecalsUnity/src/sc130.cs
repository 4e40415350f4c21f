/*
 * Carries fixed data for one projectile behind the IBullet getters, with no logic beyond returning
 * the protected fields.
 */
using UnityEngine;

public class sc130 : IBullet
{
    public double BulletSpeed
    {
        get
        {
            return _bulletSpeed;
        }
    }
    protected double _bulletSpeed = 295;

    public double BulletMass
    {
        get
        {
            return _bulletMass;
        }
    }
    /// <summary>
    /// The getters hand back these fields directly, so editing an initializer changes what any new
    /// sc130 instance reports.
    /// </summary>
    protected double _bulletMass = 59;

    public double BulletBallisticFactor
    {
        get
        {
            return _bulletBallisticFactor;
        }
    }
    protected double _bulletBallisticFactor = 0.44;

    public string BulletDrag
    {
        get
        {
            return _bulletDrag;
        }
    }
    /// <summary>
    /// BulletDrag is a plain label string, G1 here as in the other bullet classes.
    /// </summary>
    protected string _bulletDrag = "G1";

    public float BulletRadius
    {
        get
        {
            return _bulletRadius;
        }
    }
    protected float _bulletRadius = 0.007f;

    public float BulletLength
    {
        get
        {
            return _bulletLength;
        }
    }
    protected float _bulletLength = 0.055f;

    public string Name
    {
        get
        {
            return _name;
        }
    }
    protected string _name = "СЦ-130ПТ";
}
