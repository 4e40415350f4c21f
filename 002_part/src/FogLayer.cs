/*
 * Overrides the global fog setting only while this camera renders, then restores the value that
 * was saved before rendering.
 */
using UnityEngine;

public class FogLayer : MonoBehaviour 
{
    [SerializeField]
    private bool enableFog = true;

    private bool previousFogState;


    private void OnPreRender()
    {
        previousFogState = RenderSettings.fog;
        RenderSettings.fog = enableFog;
    }


    private void OnPostRender()
    {
        RenderSettings.fog = previousFogState;
    }
}
