using UnityEngine;

/// <summary>
/// Keeps the view at a fixed 1.6666 aspect by shrinking and centring the camera viewport.
/// Autorotation is limited to the two landscape orientations.
/// </summary>
public class CameraScript : MonoBehaviour
{
    private static bool _isFirst = true;

    // Methods
    private void Start()
    {
        Screen.orientation = ScreenOrientation.AutoRotation;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;

        UpdateCameraRect();
    }

    private void Application_windowSizeChanged(int width, int height)
    {
        WindowSizeChanged();
    }

    private void WindowSizeChanged()
    {
        UpdateCameraRect();
    }

    private void OnDestroy()
    {
    }

    /// <summary>
    /// single1 is the screen aspect divided by the target aspect. Below 1 the height shrinks:
    /// 1024x768 gives 1.3333 / 1.6666 ≈ 0.8, so height is 0.8 and y is 0.1. Otherwise the width
    /// shrinks: 1920x1080 gives about 1.0667, so width is about 0.9375 and x about 0.031. width and
    /// heigt are read only when isUse is true.
    /// </summary>
    private void UpdateCameraRect(float width = 0f, float heigt = 0f, bool isUse = false)
    {
        float single = 1.6666f;
        float single1 = ((!isUse ? (float) Screen.width / (float) Screen.height : width / heigt)) / single;
        Camera uCamera = GetComponent<Camera>();
        if (single1 < 1f)
        {
            Rect rect = uCamera.rect;
            rect.width = 1f;
            rect.height = single1;
            rect.x = 0f;
            rect.y = (1f - single1) / 2f;
            uCamera.rect = rect;
        }
        else
        {
            float single2 = 1f / single1;
            Rect rect1 = uCamera.rect;
            rect1.width = single2;
            rect1.height = 1f;
            rect1.x = (1f - single2) / 2f;
            rect1.y = 0f;
            uCamera.rect = rect1;
        }
    }

    private void p_OnOrientationChange(int displayOrientations)
    {
        UpdateCameraRect();
    }

    private void PlaginExecute_OnWindowsSizeChange(float width, float heigth)
    {
        UpdateCameraRect();
    }
}
