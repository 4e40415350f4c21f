/*
 * Sets up an AnimationScript for the VSK-94: Start stores the main camera and loads its reload,
 * magazine, shot and bolt-release clips from the vsk94 sounds folder.
 */
using UnityEngine;

public class VskAnimationScript : AnimationScript
{
     // Start is called before the first frame update
    void Start()
    {
        m_MainCamera = Camera.main;
        _reloadClip = Resources.Load<AudioClip>("sounds/vsk94/vsk_pull");
        _magazineInClip = Resources.Load<AudioClip>("sounds/vsk94/vsk_clipin");
        _magazineOutClip = Resources.Load<AudioClip>("sounds/vsk94/vsk_clipout");
        _shotClip = Resources.Load<AudioClip>("sounds/vsk94/vskFire");
        _bulletEjectClip=Resources.Load<AudioClip>("sounds/vsk94/vsk_release");
    }
}
