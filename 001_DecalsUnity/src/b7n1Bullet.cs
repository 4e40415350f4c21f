/// <summary>
/// Supplies a fixed bullet parameter set named "7H1". Each IBullet property only reads a protected
/// field, so a subclass can alter the values but callers cannot.
/// </summary>
public class b7n1Bullet : IBullet
{
    public double BulletSpeed
    {
        get{ return _bulletSpeed; }
    }

    public double BulletMass
    {
        get{ return _bulletMass; }
    }

    public double BulletBallisticFactor
    {
        get{ return _bulletBallisticFactor; }
    }

    public string BulletDrag
    {
        get{ return _bulletDrag; }
    }

    public float BulletRadius
    {
        get{ return _bulletRadius; }
    }

    public float BulletLength
    {
        get{ return _bulletLength; }
    }

    public string Name
    {
        get{ return _name; }
    }
    
    /// <summary>
    /// The units are in the trailing notes. AWMRifle's recoil formula reads speed and mass, and
    /// with these values the speed term is 840 / 100 = 8.4.
    /// </summary>
    protected double _bulletSpeed = 840.0;               // [m/s]
    protected double _bulletMass = 9.8;                  // [gramm]
    protected double _bulletBallisticFactor = 0.43;      // [lbs/inch^2]
    protected string _bulletDrag = "G1";
    protected float _bulletRadius = 0.004f;              // [m]
    protected float _bulletLength = 0.032f;              // [m]
    protected string _name = "7H1";
}
