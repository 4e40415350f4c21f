/*
 * Keeps this camera's viewport as a 16:9 inset in the top-right corner of the screen, recomputing
 * its rect at Start and in each size or orientation handler.
 */
using UnityEngine;

public class AspectCameraScript : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        UpdateCameraRect();
    }
    private void Application_windowSizeChanged(int width, int height)
    {
        UpdateCameraRect();
    }
    private void OnDestroy()
    {
    }

    void UpdateCameraRect(float width = 0, float heigt = 0, bool isUse = false)
    {
        const float horizontalAspectMax = 16.0f / 9.0f;
        // scale is the screen aspect divided by 16:9; every caller here passes no arguments, so
        // Screen.width/Screen.height is used. Example: 4:3 gives 1.333/1.778 = 0.75.
        float scale = ((isUse == false ? ((float)Screen.width / (float)Screen.height) : width / heigt) / horizontalAspectMax);
        Camera camera = GetComponent<Camera>();
        // Narrower than 16:9: width is fixed at 36% and height becomes 0.36*scale (4:3 gives 0.27
        // at y 0.73), which keeps the inset's pixels at 16:9.
        if (scale < 1)
        {
            var rect = camera.rect;
            rect.width = 0.36f;
            rect.height = 0.36f * scale;
            rect.x = 0.64f;
            rect.y = 1f - 0.36f * scale;
            camera.rect = rect;
        }
        else
        {
            // Wider than 16:9: height is fixed at 36% and width shrinks instead. For example, 21:9
            // gives a scale of about 1.31 and a width of about 0.274.
            float rectWidth = 0.36f / scale;
            var rect = camera.rect;
            rect.width = rectWidth;
            rect.height = 0.36f;
            rect.x = 1f - rectWidth;
            rect.y = 0.64f;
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
