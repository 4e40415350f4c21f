using UnityEngine;

public partial class MiniMap
{
    /// <summary>
    /// Where a new arrow is made before it is parented beside the template.
    /// </summary>
    [SerializeField]
    private Vector3 objectPoolPos;
}
