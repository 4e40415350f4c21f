using System.Collections.Generic;
using UnityEngine;

public partial class LevelSettingsBase
{
    [SerializeField]
    private List<Vector3> _randomStandingEnemyPositions = new List<Vector3>();

    [SerializeField]
    private List<Vector3> _randomCroachEnemyPositions = new List<Vector3>();

    [SerializeField]
    private List<Vector3> _randomSniperSoldierPositions = new List<Vector3>();

    [SerializeField]
    private List<Vector3> _detectedSniperPositions = new List<Vector3>();

    /// <summary>
    /// Where the player stood at the start, where the bombs fall, and the spawn point; set by the
    /// levels that use them.
    /// </summary>
    protected Vector3 _sniperInitPosition;
    protected Vector3 _bombPosition;
    protected Vector3 _playerSpawnPosition;

    /// <summary>
    /// Loads the current rifle with the level's cartridges plus the stock of its caliber, in
    /// magazines of its capacity under keys 1, 2, ... (key 0 reads as "no ammo").
    /// </summary>
    public static void DistributeCartridgies(int count)
    {
        var ammoSaver = new PlayerPrefsAmmo();
        var cartridges = count + ammoSaver.GetCurrentWeaponCartidges(ammoSaver.Load("СartridgeAmmo"));
        var rifle = WeaponState.Rifle;
        WeaponState.Ammunition = new BaseAmmo();
        for (var key = 1; cartridges > 0; key++)
        {
            var magazine = new Stack<IBullet>();
            for (; cartridges > 0 && magazine.Count < rifle.MagazineСapacity; cartridges--)
            {
                magazine.Push(rifle.Bullet);
            }
            WeaponState.Ammunition.Ammo.Add(key, magazine);
        }
    }
}
