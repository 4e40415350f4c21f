/*
 * Sets up an AnimationScript for the VSS: Start stores the main camera and loads its bolt pull,
 * magazine in and out, shot and bolt-forward release clips from the vss sounds folder.
 */
using UnityEngine;

public class VssAnimationScript : AnimationScript
{
     // Start is called before the first frame update
    void Start()
    {
        m_MainCamera = Camera.main;
        _reloadClip = Resources.Load<AudioClip>("sounds/vss/vintorez_boltpull");
        _magazineInClip = Resources.Load<AudioClip>("sounds/vss/vintorez_in");
        _magazineOutClip = Resources.Load<AudioClip>("sounds/vss/vintorez_out");
        _shotClip = Resources.Load<AudioClip>("sounds/vss/t_vintorez_shot");
        _bulletEjectClip=Resources.Load<AudioClip>("sounds/vss/boltforw_release");
    }
}
