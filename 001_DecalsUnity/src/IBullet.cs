/*
 * Read-only bullet data: speed, mass and ballistic factor as doubles, drag as a string, radius and
 * length as floats, and a name.
 */
using UnityEngine;

public interface IBullet
{
	public double BulletSpeed { get; }
	public double BulletMass { get; }
	public double BulletBallisticFactor { get; }
	public string BulletDrag { get; }
	public float BulletRadius { get; }
	public float BulletLength { get; }
	public string Name { get; }
}
