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
    /// scale is the screen aspect divided by the target aspect. Below 1 the height shrinks:
    /// 1024x768 gives 1.3333 / 1.6666 ≈ 0.8, so height is 0.8 and y is 0.1. Otherwise the width
    /// shrinks: 1920x1080 gives about 1.0667, so width is about 0.9375 and x about 0.031. width and
    /// heigt are read only when isUse is true.
    /// </summary>
    private void UpdateCameraRect(float width = 0f, float heigt = 0f, bool isUse = false)
    {
        float targetAspect = 1.6666f;
        float scale = ((!isUse ? (float) Screen.width / (float) Screen.height : width / heigt)) / targetAspect;
        Camera camera = GetComponent<Camera>();
        if (scale < 1f)
        {
            Rect rect = camera.rect;
            rect.width = 1f;
            rect.height = scale;
            rect.x = 0f;
            rect.y = (1f - scale) / 2f;
            camera.rect = rect;
        }
        else
        {
            float rectWidth = 1f / scale;
            Rect rect = camera.rect;
            rect.width = rectWidth;
            rect.height = 1f;
            rect.x = (1f - rectWidth) / 2f;
            rect.y = 0f;
            camera.rect = rect;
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
