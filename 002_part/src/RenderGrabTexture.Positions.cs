using UnityEngine;

public partial class RenderGrabTexture
{
    /// <summary>
    /// Local positions of the camera for the 50, 100 and 300 m displays.
    /// </summary>
    [SerializeField] public Vector3 CameraPosition50;

    [SerializeField] public Vector3 CameraPosition100;

    [SerializeField] public Vector3 CameraPosition300;
}
