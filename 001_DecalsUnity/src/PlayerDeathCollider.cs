/*
 * Reacts when a particle named "bullet_trace" hits this object. Each such hit spawns a blood-splat
 * prefab at the main camera, rotated to face along the camera's view. The first hit also plays a
 * random hit clip and starts a 0.3 s countdown. Update runs that countdown down with frame time,
 * then marks the sniper killed and stops it.
 */
using UnityEngine;

public class PlayerDeathCollider : MonoBehaviour 
{
	#region Hit sounds
	[SerializeField] 
	AudioClip[] _hitShots;

	public AudioClip[] HitShots { 
		get { return _hitShots; }
		set { _hitShots = value; }
	}
	#endregion

	GameObject bloodEffectPrefab;
	public bool IsDead {get;set;}
	AudioSource _cachedAudio;
	public AudioSource CachedAudio 
	{
		get {
			if(_cachedAudio == null)
				_cachedAudio = GetComponent<AudioSource>();

			return _cachedAudio;
		}
	}

	void OnParticleCollision(GameObject other)
	{
		if(other.transform.name == "bullet_trace")
		{	
			Quaternion bloodRotate = Quaternion.FromToRotation(Vector3.up, _mainCamera.transform.forward);

			// The prefab loads once on the first hit and is then reused.
			if(bloodEffectPrefab == null)
				bloodEffectPrefab = Resources.Load("Prefabs/Effects/BloodSplat") as GameObject;

			Instantiate(bloodEffectPrefab, _mainCamera.transform.position, bloodRotate);

            // Later hits still spawn blood but never replay sound or restart the countdown.
            if (!IsDead)
            {
                AudioClip hitShot = HitShots[Random.Range(0, HitShots.Length)];
                CachedAudio.PlayOneShot(hitShot);

                _delayAfterKill = 0.3f;
                IsDead = true;
            }
		}
	}

    float _delayAfterKill = 0.0f;
    Camera _mainCamera;
    // Use this for initialization
    void Start () 
	{
        _mainCamera = Camera.main;
    }
	
	// Update is called once per frame
	void Update () 
	{
	    // When 0.3 s counts down through frames, for example 0.016 s each, the stop fires once
	    // because the value then stays at or below zero.
	    if(_delayAfterKill > 0)
        {
            _delayAfterKill -= Time.deltaTime;
            if (_delayAfterKill <= 0)
            {
                Level.IsSniperKilled = true;
                Level.StopSniper(true);
            }
        }
    }
}
