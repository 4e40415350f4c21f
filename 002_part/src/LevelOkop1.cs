/*
 * Sets up a level with one of two enemy layouts and reacts to the player's shooting at timed
 * checks. Start keeps one standing shooter and one runner and deactivates the other pair. A check
 * runs first after five seconds and then every six. Each check shells the player once the camera
 * has moved far enough from the spawn point, raises a one-time alarm that sets the kept soldiers
 * firing, makes them hide or aim after loud shots, and ends the level when two targets are dead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LevelOkop1 : LevelSettingsBase
{
	
    private const  float DELAY_VERIFY = 6.0f;
    private Transform _runSoldier1;
    private Transform _runSoldier2;
    private Transform _shotingStandingSoldier1;
    private Transform _shotingStandingSoldier2;
    private float _delayVerify = 5.0f;
    private bool _isHappend;
    private bool _isAtLeastOnShot;
    private GameObject explosionPrefab;
    private bool _walkSoldieFireFire;
    private GameObject _player;
    
   protected override void Start()
   {
        base.Start();
        PrepareGui();
        SetRandomEnvironment();
		_player = GameObject.Find("Player");
		_playerSpawnPosition = GameObject.Find("PlayerSpawn").transform.position;
		// Random.Range with int arguments excludes 7, so the values 0 to 6 give a 3-in-7 chance of
		// the layout with EnemySoldier1 and RunSoldier2; otherwise EnemySoldier2, placed
		// crouching, and RunSoldier1 are used.
		bool randomPath = UnityEngine.Random.Range(0, 7) < 3;
		
		// Soldiers the chosen layout does not use are gathered here and deactivated after the
		// scan; their fields stay null, and the null checks in Update depend on that.
		List<GameObject> deactivatedObjects = new List<GameObject>();
		foreach(GameObject soldier in GameObject.FindGameObjectsWithTag("EnemySoldier"))
		{
			if(soldier.transform.name == "EnemySoldier1")
            {
				if(randomPath)
				{
					_shotingStandingSoldier1 = soldier.transform;
					if(_shotingStandingSoldier1 != null)
					{
						SetRandomSoldierPosition(_shotingStandingSoldier1);
					}
				}else
				{
					deactivatedObjects.Add(soldier);
				}
			}
            if(soldier.transform.name == "RunSoldier2")
			{
				if(randomPath)
				{
					_runSoldier2 = soldier.transform;
				}else
				{
					deactivatedObjects.Add(soldier);
				}
			}
			if(soldier.transform.name == "EnemySoldier2")
            {
				if(!randomPath)
				{
					_shotingStandingSoldier2 = soldier.transform;
					if(_shotingStandingSoldier2 != null)
					{
						SetRandomCroachSoldierPosition(_shotingStandingSoldier2);
					}
				}else
				{
					deactivatedObjects.Add(soldier);
				}
			}
            if(soldier.transform.name == "RunSoldier1")
			{
				if(!randomPath)
				{
					_runSoldier1 = soldier.transform;
				}else
				{
					deactivatedObjects.Add(soldier);
				}
			}
		}
		for(int i = 0; i < deactivatedObjects.Count; i++)
		{
			deactivatedObjects[i].SetActive(false);
		}
		
		Level.Points = Points;
   }
   protected override void Update()
   {
        base.Update();
        if(!Level.IsSniperKilled && !Level.IsLevelTimeExpired && !Level.IsExitFromBattle)
        {
			if(!_isHappend)
			{
				if(_delayVerify > 0.0f)
				{
					_delayVerify -= Time.deltaTime;
					if(_delayVerify <= 0.0f)
					{
						_delayVerify = DELAY_VERIFY;
						// The offset from spawn is projected on the diagonal (-1, 0, 1), which is
						// not normalised, so the threshold of 50 equals about 35.4 units along
						// that diagonal in either direction. Example: a camera at spawn plus (40,
						// 0, -20) gives |40 + 20| = 60, so the shell falls.
						float dotPlayerDirection = Mathf.Abs(Vector3.Dot(_playerSpawnPosition - _mainCamera.transform.position, new Vector3(-1.0f, 0.0f, 1.0f)));
						if(50.0f < dotPlayerDirection)
						{
                            Quaternion rotation = Quaternion.FromToRotation(Vector3.up, _mainCamera.transform.forward);
							if(explosionPrefab == null)
							{
								explosionPrefab = Resources.Load("Prefabs/Effects/Eplosion") as GameObject;
							}
							// The blast is one unit ahead of the camera; Transform.forward has
							// unit length, so the distance is 1, always under 6, and this shell
							// always pushes the player back two units and marks the sniper killed.
							Vector3 newPosition = _mainCamera.transform.position + _mainCamera.transform.forward * 1.0f;
							Instantiate(explosionPrefab, newPosition, rotation);
							Vector3 dir = (_mainCamera.transform.position - newPosition);
							
							if((_mainCamera.transform.position - newPosition).magnitude < 6.0f)
							{
								dir.Normalize();
								_player.transform.position = _player.transform.position + dir * 2.0f;
								Level.IsSniperKilled = true;
								Level.StopSniper(true);
							}
						}
						
						if(!_walkSoldieFireFire)
						{
							// Either condition starts a one-time alarm: a loud shot while in
							// Walk mode after the first shot, or more than twelve shots. Once
							// _walkSoldieFireFire is set, this block never runs again.
							if((Level.IsBigShot && WeaponState.WalkMode == SniperState.Walk && Level.ShotCount > 1) || Level.ShotCount > 12 || _isAtLeastOnShot)
							{
								_isAtLeastOnShot = true;
								_walkSoldieFireFire = true;
								// The fields for the deactivated layout are null, so only the kept
								// shooter and runner are affected.
								if(_shotingStandingSoldier1 != null)
								{
									SoldierShotAnimation animationScript = _shotingStandingSoldier1.GetComponent<SoldierShotAnimation>();
									if(animationScript != null)
									{
										animationScript.Fire = true;
									}
								}
								if(_shotingStandingSoldier2 != null)
								{
									SoldierShotAnimation animationScript = _shotingStandingSoldier2.GetComponent<SoldierShotAnimation>();
									if(animationScript != null)
									{
										animationScript.Fire = true;
									}
								}
								if(_runSoldier1 != null)
								{
									RunAnimationScript runScript = _runSoldier1.GetComponent<RunAnimationScript>();
									if(runScript != null)
									{
										runScript.IsHide = false;
										runScript.IsPlayerDetected = true;
									}
								}
								if(_runSoldier2 != null)
								{
									RunAnimationScript runScript = _runSoldier2.GetComponent<RunAnimationScript>();
									if(runScript != null)
									{
										runScript.IsHide = false;
										runScript.IsPlayerDetected = true;
									}
								}
							}
						}
						
						// This block must follow the alarm test, which reads IsBigShot before the
						// flags are cleared below. Until the alarm is raised, a loud shot once
						// more than four shots have been fired makes runners that are not firing
						// hide and the shooters aim.
						if(Level.IsBigShot || Level.IsSilencerShot)
						{
							if(!_walkSoldieFireFire && Level.IsBigShot && Level.ShotCount > 4)
							{
								if(_runSoldier1 != null)
								{
									RunAnimationScript runScript = _runSoldier1.GetComponent<RunAnimationScript>();
									if(runScript != null && !runScript.Fire)
									{
										runScript.IsHide = true;
									}
								}
								if(_runSoldier2 != null)
								{
									RunAnimationScript runScript = _runSoldier2.GetComponent<RunAnimationScript>();
									if(runScript != null && !runScript.Fire)
									{
										runScript.IsHide = true;
									}
								}
								if(_shotingStandingSoldier1 != null)
								{
									SoldierShotAnimation animationScript = _shotingStandingSoldier1.GetComponent<SoldierShotAnimation>();
									if(animationScript != null)
									{
										animationScript.Aim = true;
									}
								}
								if(_shotingStandingSoldier2 != null)
								{
									SoldierShotAnimation animationScript = _shotingStandingSoldier2.GetComponent<SoldierShotAnimation>();
									if(animationScript != null)
									{
										animationScript.Aim = true;
									}
								}
							}
                            // The flags are cleared at every check, so a shot fired between two
                            // checks is seen by one check only.
                            Level.IsBigShot = false;
                            Level.IsSilencerShot = false;
						}
						
						int deadCount = 0;
						foreach(KeyValuePair<int, TargetInfo> pair in Level.TargetsInfo)
						{
							if(pair.Value.IsDead)
							{
								deadCount++;
							}
						}
						// Two dead targets end the level through StopSniper(false), and the delay
						// before the result starts.
						if(deadCount == 2)
						{
							_isHappend = true;
							Level.StopSniper(false);
							_delayBeforeShowResult = DELAY_BEFORE_SHOW_RESULT;
						}
					}
				}
			}
        }
   }
}
