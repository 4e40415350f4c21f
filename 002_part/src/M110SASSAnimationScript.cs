/*
 * Loads clips from the m110 folder into the inherited sound fields when the component starts, so
 * the base handlers play these sounds. It also caches the main camera, which BulletEject needs to
 * push the shell.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public class M110SASSAnimationScript : AnimationScript
{
    private void Start()
    {
        m_MainCamera = Camera.main;
        _reloadClip = Resources.Load<AudioClip>("sounds/m110/glock_reload");
        _magazineInClip = Resources.Load<AudioClip>("sounds/m110/glock_magin");
        _magazineOutClip = Resources.Load<AudioClip>("sounds/m110/glock_magout");
        _shotClip = Resources.Load<AudioClip>("sounds/m110/glock_fire");
        _bulletEjectClip = Resources.Load<AudioClip>("sounds/m110/glock_slideforward");
    }
}
