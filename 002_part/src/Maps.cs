/*
 * Applies the saved graphics settings to a scene's lights and scenery. Awake loads the settings
 * through GameSettingsPrefs, and Start then reads the GameSettings flags. Without shadows, both
 * lights cast none. Without real nature, the Sky object is unparented and enabled and the listed
 * nature objects are hidden. Without instancing, the detail objects are hidden. When the Sky is in
 * use, the main camera's SunShafts effect is aimed at its light.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class Maps : MonoBehaviour
{
    [SerializeField]
    public Light LightSun;
    [SerializeField]
    public Light LightMoon;
    [SerializeField]
    public GameObject[] NaturesForSwitch;
    [SerializeField]
    public GameObject[] DetailsForSwitch;
    [SerializeField]
    public GameObject Sky;

    /// <summary>
    /// Unity runs Awake on every object in the scene before any Start, so the settings are loaded
    /// before Start reads them.
    /// </summary>
    void Awake()
    {
        GameSettingsPrefs prefs = new GameSettingsPrefs();
        prefs.Load();
    }

    void Start()
    {
        
        if (!GameSettings.IsShadow)
        {
            LightSun.shadows = LightShadows.None;
            LightMoon.shadows = LightShadows.None;
        }

        if (!GameSettings.IsRealNature)
        {
            if (Sky != null)
            {
                Sky.transform.parent = null;
                Sky.SetActive(true);
                if (GameSettings.IsShadow)
                {
                    Sky.GetComponentInChildren<Light>().shadows = LightShadows.Hard;
                }
            }
            for (int i = 0; i < NaturesForSwitch.Length; i++)
            {
                NaturesForSwitch[i].SetActive(false);
            }
            
        }

        if (!GameSettings.IsDrawInstansing && DetailsForSwitch != null)
        {
            for (int i = 0; i < DetailsForSwitch.Length; i++)
            {
                DetailsForSwitch[i].SetActive(false);
            }
        }

        if (!GameSettings.IsRealNature && Sky != null)
        {
            SunShafts sunShafts = Camera.main.GetComponent<SunShafts>();
            if (sunShafts != null)
            {
                sunShafts.sunTransform = Sky.GetComponentInChildren<Light>().transform;
            }
        }
    }
}
