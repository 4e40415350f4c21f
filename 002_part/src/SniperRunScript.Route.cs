using UnityEngine;

public partial class SniperRunScript
{
    [SerializeField]
    private Vector3 _shotPoint;
    [SerializeField]
    private Vector3 _finalRunPosition;
    private Vector3 _curretRunPoint;
    private Vector3 _movedir;

    /// <summary>
    /// Level.StopSniper ends the battle: the sniper stops where he is.
    /// </summary>
    private void Pause(bool isPause)
    {
        StopAnimation |= isPause;
    }
}
