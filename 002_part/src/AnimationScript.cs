/*
 * Drives a rifle's sounds, shell ejection and reload flow through parameterless handlers, loading
 * default clips from the svd folder in Start. The Animator, AudioSource, bolt object and ShotInit
 * are looked up on first use and cached in fields. Shot fires the rifle and stores the state it
 * returns in the shared WeaponState. ShotEnd then starts the reload animation if that state is
 * ForReload. Reload turns the scope reticle off and disables the aim controls, and ReloadEnd turns
 * the reticle back on from the value Reload saved and re-enables them, so the two must run as a
 * pair.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class AnimationScript : MonoBehaviour
{
    protected AudioClip _reloadClip;
    protected AudioClip _magazineInClip;
    protected AudioClip _magazineOutClip;
    protected AudioClip _shotClip;
    protected AudioClip _bulletEjectClip;
    protected Animator _animator;
    /// <summary>
    /// Serialized so it can be assigned in the Inspector. Reload and ReloadEnd use it through Aim
    /// and fail if it is unset.
    /// </summary>
    [SerializeField] private OnAim _aim;
    protected AudioSource _auduioSource;
    /// <summary>
    /// Reticle state saved by Reload so that ReloadEnd can bring it back.
    /// </summary>
    protected bool _lastReticleState;
    /// <summary>
    /// Object tagged Zatvor, found on the first BulletEject; shells spawn from it and are pushed at
    /// its position.
    /// </summary>
    protected GameObject _zatvor;
    protected ShotInit _shotInit;

    public OnAim Aim
    {
        get { return _aim; }
        set { _aim = value; }
    }

    private void Start()
    {
        m_MainCamera = Camera.main;
        _reloadClip = Resources.Load<AudioClip>("sounds/svd/fly_dragunov_pull");
        _magazineInClip = Resources.Load<AudioClip>("sounds/svd/fly_dragunov_mag_in");
        _magazineOutClip = Resources.Load<AudioClip>("sounds/svd/fly_dragunov_mag_out");
        _shotClip = Resources.Load<AudioClip>("sounds/svd/dragunov_fire");
        _bulletEjectClip = Resources.Load<AudioClip>("sounds/svd/fly_dragunov_release");
    }

    protected virtual void AimEnd()
    {
    }

    private void Update()
    {
    }

    /// <summary>
    /// Finds the legacy Animation component on the Animator's object. Its ShowClose clip runs
    /// backwards (speed -1) while IsShow is true and forwards otherwise. If either component is
    /// missing, nothing changes.
    /// </summary>
    protected virtual void ShowClose()
    {
        if (_animator == null)
        {
            _animator = GetComponent<Animator>();
        }

        if (_animator != null && _animator.GetComponent<Animation>() != null)
        {
            if (_animator.GetBool("IsShow"))
            {
                _animator.GetComponent<Animation>()["ShowClose"].speed = -1;
            }
            else
            {
                _animator.GetComponent<Animation>()["ShowClose"].speed = 1;
            }
        }
    }

    /// <summary>
    /// Each sound handler fetches the AudioSource on first use; with no AudioSource on the object,
    /// PlayOneShot is called on null and throws.
    /// </summary>
    protected virtual void MagazineIn()
    {
        if (_auduioSource == null)
        {
            _auduioSource = GetComponent<AudioSource>();
        }

        _auduioSource.PlayOneShot(_magazineInClip);
    }

    protected virtual void MagazineOut()
    {
        if (_auduioSource == null)
        {
            _auduioSource = GetComponent<AudioSource>();
        }

        _auduioSource.PlayOneShot(_magazineOutClip);
    }

    /// <summary>
    /// Trace with the reticle on while aiming: the reticle is cleared, and OnOf(false) flips
    /// IsAiming from true to false without setting the AimControl animator flags.
    /// </summary>
    protected virtual void Reload()
    {
        Aim.IsEnableSkopeButton = false;
        WeaponState.RifleState = RifleState.Reload;
        _lastReticleState = WeaponState.IsScopeReticleOn;
        if (WeaponState.IsScopeReticleOn)
        {
            WeaponState.IsScopeReticleOn = false;
            Aim.OnOf(false);
        }
    }

    protected virtual void ReloadEnd()
    {
        if (_animator == null)
        {
            _animator = GetComponent<Animator>();
        }

        if (_animator != null)
        {
            _animator.SetBool("IsReload", false);
        }

        WeaponState.RifleState = RifleState.Shot;
        // Continuing the Reload trace: the reticle is set true, and OnOf(false) sees IsAiming
        // false, so it leaves the reticle on and flips aiming back to true.
        if (_lastReticleState)
        {
            WeaponState.IsScopeReticleOn = true;
            Aim.OnOf(false);
        }

        Aim.IsEnableSkopeButton = true;
    }

    protected virtual void Zatvor()
    {
        if (_auduioSource == null)
        {
            _auduioSource = GetComponent<AudioSource>();
        }

        _auduioSource.PlayOneShot(_reloadClip);
    }

    /// <summary>
    /// ForReload stops shooting and starts the reload animation. Shot keeps the rifle in Shot.
    /// Other states are left unchanged.
    /// </summary>
    protected virtual void ShotEnd()
    {
        if (_animator == null)
        {
            _animator = GetComponent<Animator>();
        }

        if (_animator != null)
        {
            _animator.SetBool("IsShot", false);
        }

        if (WeaponState.RifleState == RifleState.ForReload)
        {
            Debug.Log(RifleState.ForReload);
            WeaponState.BeginShoting = false;
            if (_animator != null)
            {
                _animator.SetBool("IsReload", true);
            }
        }
        else if (WeaponState.RifleState == RifleState.Shot)
        {
            WeaponState.RifleState = RifleState.Shot;
        }
    }

    /// <summary>
    /// The shot clip plays even when no rifle is set; the rifle only fires, and the state only
    /// changes, when WeaponState.Rifle exists.
    /// </summary>
    protected virtual void Shot()
    {
        if (_auduioSource == null)
        {
            _auduioSource = GetComponent<AudioSource>();
        }

        _auduioSource.PlayOneShot(_shotClip);
        if (WeaponState.Rifle != null)
        {
            var state = WeaponState.Rifle.Shot();
            // Muzzle particles start only when not looking through the scope.
            if (!WeaponState.IsAiming)
            {
                WeaponState.GunParticals.ChangeState(true);
            }

            // This returned state is what ShotEnd checks, for example ForReload to start
            // reloading.
            WeaponState.RifleState = state;
        }
    }

    /// <summary>
    /// Returns the first ShotInit on the UI layer. If none is on that layer it returns the last one
    /// found, and null when there are none.
    /// </summary>
    protected ShotInit GetShotInit()
    {
        var shotInits = FindObjectsOfType<ShotInit>();
        ShotInit result = null;
        foreach (var shotInit in shotInits)
        {
            if ((result = shotInit).gameObject.layer == LayerMask.NameToLayer("UI"))
            {
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// Set from Camera.main in Start; BulletEject throws if it is still null.
    /// </summary>
    protected Camera m_MainCamera;
    /// <summary>
    /// Spawns a shell at the bolt through the factory, pushes it toward the camera's right with
    /// force 10 at the bolt's position, then spins it. The Zatvor tag must exist, or the bolt is
    /// null when its position is read.
    /// </summary>
    protected virtual void BulletEject()
    {
        if (_zatvor == null)
        {
            _zatvor = GameObject.FindGameObjectWithTag("Zatvor");
        }

        if (_shotInit == null)
        {
            _shotInit = GetShotInit();
        }

        var cartridge = RifleComonentsFactory.GetCartridgeСase(_zatvor, _shotInit);
        var pushDirection = m_MainCamera.transform.right;
        pushDirection.Normalize();
        cartridge.GetComponent<Rigidbody>().AddForceAtPosition(pushDirection * 10, _zatvor.transform.position);
        // One random value from 25 to 360 drives all three axes, so the shell spins equally about
        // x, y and z.
        var torque = UnityEngine.Random.Range(25f, 360f);
        cartridge.GetComponent<Rigidbody>()
            .AddRelativeTorque(torque, torque, torque, ForceMode.Acceleration);

        if (_auduioSource == null)
        {
            _auduioSource = GetComponent<AudioSource>();
        }

        _auduioSource.PlayOneShot(_bulletEjectClip);
    }

    /// <summary>
    /// The reticle only turns on while aiming; otherwise nothing changes.
    /// </summary>
    protected virtual void ScopeOn()
    {
        if (WeaponState.IsAiming)
        {
            WeaponState.IsScopeReticleOn = true;
        }
    }
}
