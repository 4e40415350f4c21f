/*
 * Pairs an ammo key with its bullet stack; RifleBase.Shot treats key 0 as no ammo.
 */
using UnityEngine;
using System.Collections.Generic;

public class AmmoInfo
{
	public AmmoInfo()
	{
	}

    public int Key { get; set; }
    public Stack<IBullet> Bullets { get; set; }
}
