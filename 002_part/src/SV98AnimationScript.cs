/*
 * Adds bolt click sounds and its own shell ejection to VsskAnimationScript for the SV98. Start
 * sets the camera and loads the clips. The ZatvorClick methods and BulletEject then use those
 * fields.
 */
using UnityEngine;

public class SV98AnimationScript : VsskAnimationScript
{
   /// <summary>
   /// Clips for the four ZatvorClick methods. Derived rifles load their own clips into these fields
   /// in their Start.
   /// </summary>
   protected AudioClip _click1Clip;
   protected AudioClip _click2Clip;
   protected AudioClip _click3Clip;
   protected AudioClip _click4Clip;
   void Start()
   {
      m_MainCamera = Camera.main;
      _magazineInClip = Resources.Load<AudioClip>("sounds/sv98/SV98_mag_in");
      _magazineOutClip = Resources.Load<AudioClip>("sounds/sv98/SV98_mag_out");
      _shotClip = Resources.Load<AudioClip>("sounds/sv98/SV98_fire");
      _bulletEjectClip=Resources.Load<AudioClip>("sounds/sv98/SV98_slideback");
      _click1Clip = Resources.Load<AudioClip>("sounds/sv98/click1");
      _click2Clip = Resources.Load<AudioClip>("sounds/sv98/click2");
      _click3Clip = Resources.Load<AudioClip>("sounds/sv98/click3");
      _click4Clip = Resources.Load<AudioClip>("sounds/sv98/click4");
   }

   void ZatvorClick1()
   {
      // The AudioSource is fetched on first use and cached in the shared field. The other click
      // methods and BulletEject in the base class use the same lazy lookup.
      if (_auduioSource == null)
      {
         _auduioSource = GetComponent<AudioSource>();
      }

      _auduioSource.PlayOneShot(_click1Clip);
   }
   void ZatvorClick2()
   {
      if (_auduioSource == null)
      {
         _auduioSource = GetComponent<AudioSource>();
      }

      // The clicks do not follow their numbers: ZatvorClick2 plays click3, ZatvorClick3 plays
      // click4, and ZatvorClick4 plays click2.
      _auduioSource.PlayOneShot(_click3Clip);
   }
   void ZatvorClick3()
   {
      if (_auduioSource == null)
      {
         _auduioSource = GetComponent<AudioSource>();
      }

      _auduioSource.PlayOneShot(_click4Clip);
   }
   void ZatvorClick4()
   {
      if (_auduioSource == null)
      {
         _auduioSource = GetComponent<AudioSource>();
      }

      _auduioSource.PlayOneShot(_click2Clip);
   }
   /// <summary>
   /// Unlike the Vssk version, this eject plays no reload sound. Both the "Zatvor"-tagged object
   /// and the shot init are found once and then cached.
   /// </summary>
   protected override void BulletEject()
   {
      if (_zatvor==null)
      {
         _zatvor=GameObject.FindGameObjectWithTag("Zatvor");
      }
      if (_shotInit==null)
      {
         _shotInit=GetShotInit();
      }
      GameObject cartridgeCase=RifleComonentsFactory.GetCartridgeСase(_zatvor,_shotInit);
      Vector3 cameraRight = m_MainCamera.transform.right;
      cameraRight.Normalize();
      cartridgeCase.GetComponent<Rigidbody>().AddForceAtPosition(cameraRight * 10f, _zatvor.transform.position);
      // The same random value from 25 to 360 is used on all three axes, applied as a change in
      // velocity.
      float randomValue = Random.Range(25f, 360f);
      cartridgeCase.GetComponent<Rigidbody>().AddRelativeTorque(randomValue, randomValue, randomValue, ForceMode.VelocityChange);
   }

}
