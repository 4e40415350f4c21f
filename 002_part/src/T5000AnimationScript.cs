/*
 * Plays the T5000 on SV98AnimationScript's behaviour, and Start swaps in the magazine, shot and
 * bolt-release clips from the AWM folder.
 */
using UnityEngine;

public class T5000AnimationScript : SV98AnimationScript
{
   // Start is called before the first frame update
   void Start()
   {
      m_MainCamera = Camera.main;
      _magazineInClip = Resources.Load<AudioClip>("sounds/AWM/Mag In");
      _magazineOutClip = Resources.Load<AudioClip>("sounds/AWM/Mag Out");
      _shotClip = Resources.Load<AudioClip>("sounds/AWM/Fire");
      _bulletEjectClip=Resources.Load<AudioClip>("sounds/AWM/Bolt Release");
      // The bolt clicks stay the SV98 clips, and the inherited ZatvorClick methods play them.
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
