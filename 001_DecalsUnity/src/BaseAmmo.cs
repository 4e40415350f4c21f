/*
 * Exposes one dictionary that maps an integer key to a stack of bullets.
 */
using System.Collections.Generic;
public class BaseAmmo : IAmmunition
{
    public Dictionary<int, Stack<IBullet>> Ammo => _ammo;
    private readonly Dictionary<int, Stack<IBullet>> _ammo = new Dictionary<int, Stack<IBullet>>();
}
