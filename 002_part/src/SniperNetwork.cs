using UnityEngine;

/// <summary>
/// The player's side of a network game: his shots, stance and exit go to the other players, and
/// his death comes back from them.
/// </summary>
public class SniperNetwork : MonoBehaviour, IGetShotting
{
    public void Exit()
    {
    }

    public void Shot(Vector3 bulletStartPosition, Vector3 bulletShotDirection)
    {
    }

    public void ChangeMode(SniperState walkMode)
    {
    }

    public void KillSniper()
    {
    }
}
