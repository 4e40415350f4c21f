/*
 * Moves this camera object to a preset position and swaps the display object, then grabs the
 * screen into a texture after a short delay. Each Click method arms a 0.1 second countdown.
 * OnPostRender counts it down and reads the pixels once, when it reaches zero.
 */
using UnityEngine;

public partial class RenderGrabTexture : MonoBehaviour
{
    public GameObject RenderObject;
    private Texture2D _texture;
    /// <summary>
    /// A value of -1 or below zero means idle; a positive value is the time left before the grab.
    /// </summary>
    private float _delayVerify = -1;

    [SerializeField] public GameObject Display50;

    [SerializeField] public GameObject Display100;

    [SerializeField] public GameObject Display300;
    private const float DELAY_VERIFY = 0.1f;

    private void Awake()
    {
        WindowSizeChanged();
    }

    private void Application_windowSizeChanged(int width, int height)
    {
        WindowSizeChanged();
    }

    private void WindowSizeChanged()
    {
        UpdateCameraRect();
    }

    private void UpdateCameraRect()
    {
    }

    private void OnDestroy()
    {
    }

    public void Click1()
    {
        transform.localPosition = CameraPosition50;
        RenderObject = Display50;
        UpdateCameraRect();
        _delayVerify = DELAY_VERIFY;
    }

    public void Click2()
    {
        RenderObject = Display100;
        transform.localPosition = CameraPosition100;
        UpdateCameraRect();
        _delayVerify = DELAY_VERIFY;
    }

    public void Click3()
    {
        transform.localPosition = CameraPosition300;
        RenderObject = Display300;
        UpdateCameraRect();
        _delayVerify = DELAY_VERIFY;
    }

    /// <summary>
    /// Re-arms the grab without moving the camera or changing the display.
    /// </summary>
    public void Click4()
    {
        UpdateCameraRect();
        _delayVerify = DELAY_VERIFY;
    }

    void OnPostRender()
    {
        if (_delayVerify > 0)
        {
            // Counts down by frame time; at 60 frames per second a 0.1 delay ends after about six
            // rendered frames.
            _delayVerify -= Time.deltaTime;
            if (_delayVerify <= 0)
            {
                // Reads the whole screen into the texture at its origin, then Apply uploads the
                // change.
                _texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
                _texture.Apply();
            }
        }
    }
}
