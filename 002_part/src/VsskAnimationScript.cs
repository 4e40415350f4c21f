/*
 * Sets up an AnimationScript for the VSSK. Start loads its clips. BulletEject makes a cartridge
 * case, throws it to the camera's right with a random spin, and plays the reload clip.
 */
using UnityEngine;

public class VsskAnimationScript : AnimationScript
{
     // Start is called before the first frame update
    void Start()
    {
       m_MainCamera = Camera.main;
        _reloadClip = Resources.Load<AudioClip>("sounds/vssk/Reload");
        _magazineInClip = Resources.Load<AudioClip>("sounds/vssk/Magin");
        _magazineOutClip = Resources.Load<AudioClip>("sounds/vssk/Magout");
        _shotClip = Resources.Load<AudioClip>("sounds/vssk/Shoot");
        _bulletEjectClip=Resources.Load<AudioClip>("sounds/vssk/Release");
    }
   /// <summary>
   /// Eject only forwards to BulletEject, so a subclass's override runs here too.
   /// </summary>
   void Eject()
   {
      BulletEject();
   }

   /// <summary>
   /// The bolt object is found once by the "Zatvor" tag and cached. _shotInit is cached the same
   /// way.
   /// </summary>
   protected override  void BulletEject()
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
       // Force 10 along the camera's normalized right vector, applied at the bolt's position,
       // throws the case sideways from the shooter's view.
       cartridgeCase.GetComponent<Rigidbody>().AddForceAtPosition(cameraRight * 10f, _zatvor.transform.position);
       float randomValue = Random.Range(25f, 360f);
       cartridgeCase.GetComponent<Rigidbody>().AddRelativeTorque(randomValue, randomValue, randomValue, ForceMode.VelocityChange);
       // The AudioSource is fetched on first use and kept for later calls.
       if (_auduioSource == null)
       {
          _auduioSource = GetComponent<AudioSource>();
       }

       _auduioSource.PlayOneShot(_reloadClip);
   }
}
