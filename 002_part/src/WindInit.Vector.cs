using UnityEngine;

public partial class WindInit
{
    /// <summary>
    /// The wind picked at start: the zone's turned forward axis times the force.
    /// </summary>
    public Vector3 WindVector { get; private set; }
}
