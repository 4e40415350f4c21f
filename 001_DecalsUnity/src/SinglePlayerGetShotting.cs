/*
 * Keeps the bullet paths of single-player shots in a list for ShotInit to read and clear. Exit,
 * Shot and ChangeMode do nothing here. GetItem throws for an index outside the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class SinglePlayerGetShotting : IGetShotting
{
    private List<BulletSegementPath[]> LastShoting = new List<BulletSegementPath[]>();

    public void Add(BulletSegementPath[] path)
    {
        LastShoting.Add(path);
    }

    public void Clear()
    {
        LastShoting.Clear();
    }

    public int Count { get { return LastShoting.Count; } }

    public BulletSegementPath[] GetItem(int index)
    {
        return LastShoting[index];
    }

    public void Exit()
    {
    }

    public void Shot(Vector3 bulletStartPosition, Vector3 bulletShotDirection)
    {
    }

    public void ChangeMode(SniperState walkMode)
    {
    }
}
