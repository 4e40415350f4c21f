/*
 * Supplies one cartridge's constant figures through the IBullet properties, each a plain getter
 * over a protected field.
 */
using UnityEngine;

/// <summary>
/// Read-only cartridge data.
/// </summary>
public class sp5Bullet : IBullet
{
    public double BulletSpeed
    {
        get
        {
            return _bulletSpeed;
        }
    }
    /// <summary>
    /// Differs from sp6Bullet only in speed, mass and name; factor, drag, radius and length are
    /// identical.
    /// </summary>
    protected double _bulletSpeed = 290;

    public double BulletMass
    {
        get
        {
            return _bulletMass;
        }
    }
    protected double _bulletMass = 16.1;

    public double BulletBallisticFactor
    {
        get
        {
            return _bulletBallisticFactor;
        }
    }
    protected double _bulletBallisticFactor = 0.375;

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
    protected float _bulletRadius = 0.005f;

    public float BulletLength
    {
        get
        {
            return _bulletLength;
        }
    }
    /// <summary>
    /// Radius and length are float while the others are double, as the IBullet members implemented
    /// here demand.
    /// </summary>
    protected float _bulletLength = 0.056f;

    public string Name
    {
        get
        {
            return _name;
        }
    }
    protected string _name = "СП-5";
}
