/*
 * Loads AWM audio clips from Resources into fields the parent rifle script declares, replacing
 * that rifle's defaults. The four click clips still come from the sv98 folder. Update does nothing
 * each frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// AWM sounds; the bolt (Zatvor) plays the bolt release clip.
/// </summary>
public class AWMAnimationScript : SV98AnimationScript
{
    private void Start()
    {
        m_MainCamera = Camera.main;
        _reloadClip = Resources.Load<AudioClip>("sounds/AWM/Bolt Release");
        _magazineInClip = Resources.Load<AudioClip>("sounds/AWM/Mag In");
        _magazineOutClip = Resources.Load<AudioClip>("sounds/AWM/Mag Out");
        _shotClip = Resources.Load<AudioClip>("sounds/AWM/Fire");
        // The bullet eject clip is the same asset as the reload clip, so both events play one
        // sound.
        _bulletEjectClip = Resources.Load<AudioClip>("sounds/AWM/Bolt Release");

        _click1Clip = Resources.Load<AudioClip>("sounds/sv98/click1");
        _click2Clip = Resources.Load<AudioClip>("sounds/sv98/click2");
        _click3Clip = Resources.Load<AudioClip>("sounds/sv98/click3");
        _click4Clip = Resources.Load<AudioClip>("sounds/sv98/click4");
    }

    private void Update()
    {
    }
}
