using System.Collections.Generic;
using UnityEngine;

public partial class RunAnimationScript
{
    [SerializeField]
    private List<Vector3> _runPoints;
    [SerializeField]
    private Vector3 _shotPoint;
    [SerializeField]
    private Vector3 _finalRunPosition;
    private Vector3 _curretRunPoint;
    private Vector3 _movedir;

    /// <summary>
    /// Level.StopSniper ends the battle: the soldier stops where it is.
    /// </summary>
    void Pause(bool isPause)
    {
        StopAnimation |= isPause;
    }
}
