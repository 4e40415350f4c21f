/*
 * Plays the M40 rifle on SV98AnimationScript's behaviour and changes only the clips loaded in
 * Start: its own magazine and shot sounds, the bolt release from the AWM folder, and the SV98 bolt
 * clicks.
 */
using UnityEngine;

public class M40AnimationScript : SV98AnimationScript {
   // Start is called before the first frame update
   void Start()
   {
      // The inherited BulletEject reads m_MainCamera for its eject direction.
      m_MainCamera = Camera.main;
      _magazineInClip = Resources.Load<AudioClip>("sounds/M40/M40 Sniper Rifle In");
      _magazineOutClip = Resources.Load<AudioClip>("sounds/M40/M40 Sniper Rifle Out");
      _shotClip = Resources.Load<AudioClip>("sounds/M40/M40 Sniper Rifle Fire");
      _bulletEjectClip=Resources.Load<AudioClip>("sounds/AWM/Bolt Release");
      _click1Clip = Resources.Load<AudioClip>("sounds/sv98/click1");
      _click2Clip = Resources.Load<AudioClip>("sounds/sv98/click2");
      _click3Clip = Resources.Load<AudioClip>("sounds/sv98/click3");
      _click4Clip = Resources.Load<AudioClip>("sounds/sv98/click4");

   }

   // Update is called once per frame
   void Update()
   {
      
   }
}
