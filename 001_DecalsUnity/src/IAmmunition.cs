/*
 * Exposes ammo as last-in-first-out stacks of IBullet, keyed by an int.
 */
using System.Collections.Generic;
using UnityEngine;

public interface IAmmunition
{
	public Dictionary<int, Stack<IBullet>> Ammo { get; }
}
