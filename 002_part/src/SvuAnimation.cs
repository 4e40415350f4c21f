/*
 * Sets up an AnimationScript for the SVU: Start sets m_MainCamera and loads its reload, magazine
 * and bolt-release clips from the vssk folder, with only the shot clip from svu.
 */
using UnityEngine;

public class SvuAnimation : AnimationScript
{
     // Start is called before the first frame update
    void Start()
    {
        m_MainCamera = Camera.main;
       _reloadClip = Resources.Load<AudioClip>("sounds/vssk/Reload");
        _magazineInClip = Resources.Load<AudioClip>("sounds/vssk/Magin");
        _magazineOutClip = Resources.Load<AudioClip>("sounds/vssk/Magout");
        _shotClip = Resources.Load<AudioClip>("sounds/svu/Shoot");
        _bulletEjectClip=Resources.Load<AudioClip>("sounds/vssk/Release");
    }
}
