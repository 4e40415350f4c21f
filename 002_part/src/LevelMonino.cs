/*
 * Drives a sniper level with two enemy snipers and a shell that falls near the player. A countdown
 * runs a check first after five seconds and then every six. Each check schedules a shell and sets
 * the snipers firing when the camera is outside range of every detected sniper position, and
 * cancels the shell otherwise. Checks also retarget the snipers after loud or silenced shots and
 * end the level once two targets are dead. A shell that lands close enough pushes the player and
 * stops the sniper as killed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelMonino : LevelSettingsBase
{
    private const  float DELAY_VERIFY = 6.0f;
    private Transform _shotingStandingSoldier1;
    private Transform _shotingStandingSoldier2;
    private float _bombDelay;
    /// <summary>
    /// The first check comes after five seconds, one sooner than the six-second period used after
    /// that.
    /// </summary>
    private float _delayVerify = 5.0f;
    private GameObject explosionPrefab;
    private AudioSource _audioSource;
    [SerializeField]
    private AudioClip _flyBombAudion;
    public AudioClip FlyBombAudion { get{ return _flyBombAudion;} set{ _flyBombAudion = value;} }
	
    private bool _isFlyBomb = true;
    private bool _isHappend;
    private SniperAnimation _scriptSniper1;
    private SniperAnimation _scriptSniper2;
    private GameObject _player;
    
   protected override void Start()
   {
        base.Start();
        PrepareGui();

        SetRandomEnvironment();
        // Snipers are matched by object name among objects tagged EnemySoldier, and each one found
        // is moved to a random sniper position.
        GameObject[] soldiers = GameObject.FindGameObjectsWithTag("EnemySoldier");
		_player = GameObject.Find("Player");
		_audioSource = transform.GetComponent<AudioSource>();
		for(int i = 0; i < soldiers.Length; i++)
		{
			GameObject soldier = soldiers[i];
			if(soldier.transform.name == "SniperSoldier1")
			{
				_shotingStandingSoldier1 = soldier.transform;
				_scriptSniper1 = _shotingStandingSoldier1.GetComponent<SniperAnimation>();
				if(_shotingStandingSoldier1 != null)
				{
					SetRandomSniperSoldierPosition(_shotingStandingSoldier1);
				}
			}
			if(soldier.transform.name == "SniperSoldier2")
			{
				_shotingStandingSoldier2 = soldier.transform;
				_scriptSniper2 = _shotingStandingSoldier2.GetComponent<SniperAnimation>();
				if(_shotingStandingSoldier2 != null)
				{
					SetRandomSniperSoldierPosition(_shotingStandingSoldier2);
				}
			}
		}
   }
   
   protected override void Update()
   {
        base.Update();
        if(!Level.IsSniperKilled && !Level.IsLevelTimeExpired && !Level.IsExitFromBattle)
        {
			if(!_isHappend)
			{
				// The countdown is reset to DELAY_VERIFY as soon as it expires, so it stays
				// positive and a check runs every six seconds.
				if(_delayVerify > 0.0f)
				{
					_delayVerify -= Time.deltaTime;
					if(_delayVerify <= 0.0f)
					{
						_delayVerify = DELAY_VERIFY;
						if(!IsNearDetectedSniperPosition())
						{
							// Random.Range with int arguments excludes the upper bound, so the
							// shell is due in 5, 6 or 7 seconds; inside detection range the else
							// branch zeroes the delay, which cancels any pending shell.
							_bombDelay = UnityEngine.Random.Range(5, 8);
							_isFlyBomb = true;
							if(!_scriptSniper1.StopAnimation && !_scriptSniper1.Fire)
                            {
                                _scriptSniper1.Fire = true;
                            }
                            if(!_scriptSniper2.StopAnimation && !_scriptSniper2.Fire)
                            {
                                _scriptSniper2.Fire = true;
                            }
						}else
						{
							_bombDelay = 0.0f;
						}

                        // The shot flags are cleared here, so each loud or silenced shot retargets
                        // the snipers at one check only; in arcade mode they are cleared without
                        // retargeting.
                        if(Level.IsBigShot || Level.IsSilencerShot)
						{
							Level.IsBigShot = false;
							Level.IsSilencerShot = false;
							if(!GameSettings.IsArcade)
							{
								if(!_scriptSniper1.StopAnimation && !_scriptSniper1.Fire)
								{
									_scriptSniper1.UpdateShotTargetAfterSniperBoom();
								}
								if(!_scriptSniper2.StopAnimation && !_scriptSniper2.Fire)
								{
									_scriptSniper2.UpdateShotTargetAfterSniperBoom();
								}
							}
						}
                        int deadCount = 0;
                        foreach(KeyValuePair<int, TargetInfo> pair in Level.TargetsInfo)
                        {
                            if(pair.Value.IsDead)
                            {
                                deadCount++;
                            }
                        }
                        if(deadCount == 2)
                        {
							_isHappend = true;
							Level.StopSniper(false);
							_delayBeforeShowResult = DELAY_BEFORE_SHOW_RESULT;
                        }
					}
				}
				if(_bombDelay > 0.0f)
				{
					_bombDelay -= Time.deltaTime;
					// The shell sound starts in the last two seconds before impact; _isFlyBomb is
					// re-armed on impact and when a check schedules the shell.
					if(_isFlyBomb && _bombDelay >= 0.0f && _bombDelay <= 2.0f)
					{
						_isFlyBomb = false;
						_audioSource.PlayOneShot(FlyBombAudion);
					}
					if(_bombDelay <= 0.0f)
					{
						_isFlyBomb = true;
						Quaternion rotation = Quaternion.FromToRotation(Vector3.up, _mainCamera.transform.forward);
						if(explosionPrefab == null)
						{
							explosionPrefab = Resources.Load("Prefabs/Effects/Eplosion") as GameObject;
						}
						// The impact point is 0 to 8 units off on x and z and one unit below the
						// camera. Example: an offset of (1, -1, 1) is about 1.73 away, under 3, so
						// the player is pushed two units from the blast; (2, -1, 2) is exactly 3
						// and misses.
						Vector3 newPosition = _mainCamera.transform.position + new Vector3(UnityEngine.Random.Range(0, 9), -1.0f, UnityEngine.Random.Range(0, 9));
						Instantiate(explosionPrefab, newPosition, rotation);
						Vector3 dir = (_mainCamera.transform.position - newPosition);
						
						if((_mainCamera.transform.position - newPosition).magnitude < 3.0f)
						{
							dir.Normalize();
							_player.transform.position = _player.transform.position + dir * 2.0f;
							Level.IsSniperKilled = true;
							Level.StopSniper(true);
						}
						// Another shell is queued at once, so shelling repeats every 5 to 7
						// seconds until a check finds the camera near a detected position.
						_bombDelay = UnityEngine.Random.Range(5, 8);
					}
				}
			}
        }
   }

   /// <summary>
   /// Returns true as soon as any detected position lies strictly within RangeForDetectSniper of
   /// the camera; an empty list gives false, which lets the shelling start.
   /// </summary>
   private bool IsNearDetectedSniperPosition()
   {
        bool isNear = false;
        for(int i = 0; i < DetectedSniperPositions.Count; i++)
        {
            float distance = (DetectedSniperPositions[i] - _mainCamera.transform.position).magnitude;
            if(RangeForDetectSniper > distance)
            {
                isNear = true;
                break;
            }
        }
        return isNear;
   }
}
