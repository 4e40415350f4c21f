/*
 * Runs a level with three running soldiers that break into a run once the player gives away his
 * position. A check runs first after five seconds and then every six. Each check ends the level
 * when all three targets are dead or when a stopped runner is within ten units of its second run
 * point. Once per level, it also sends every runner off at 2 to 3 times its speed after a kill, or
 * after a loud or silenced shot past a random shot count that was aimed toward a stopped runner.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LevelOkop2 : LevelSettingsBase
{
	
    private const  float DELAY_VERIFY = 6.0f;
    private float _delayVerify = 5.0f;
    private bool _isHappend;
    private Transform _runSoldier1;
    private Transform _runSoldier2;
    private Transform _runSoldier3;
    private bool _isPanic;
    private int _bigShot;
    private int _silShot;
    private RunAnimationScript _scruptSold1;
    private RunAnimationScript _scruptSold2;
    private RunAnimationScript _scruptSold3;
    
   protected override void Start()
   {
        base.Start();
        PrepareGui();

        SetRandomEnvironment();
		foreach(GameObject soldier in GameObject.FindGameObjectsWithTag("EnemySoldier"))
		{
			if(soldier.transform.name == "RunSoldier1")
            {
				_runSoldier1 = soldier.transform;
				_scruptSold1 = _runSoldier1.GetComponent<RunAnimationScript>();
			}
            if(soldier.transform.name == "RunSoldier2")
            {
				_runSoldier2 = soldier.transform;
				_scruptSold2 = _runSoldier2.GetComponent<RunAnimationScript>();
			}
            if(soldier.transform.name == "RunSoldier3")
            {
				_runSoldier3 = soldier.transform;
				_scruptSold3 = _runSoldier3.GetComponent<RunAnimationScript>();
			}
		}
		// The int overload excludes the upper bound, so panic needs more than 3 to 5 loud shots or
		// more than 5 to 7 silenced ones. Example: with _bigShot at 4, the fifth loud shot can set
		// it off.
		_bigShot = UnityEngine.Random.Range(3, 6);
		_silShot = UnityEngine.Random.Range(5, 8);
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
                        int deadCount = 0;
                        foreach(KeyValuePair<int, TargetInfo> pair in Level.TargetsInfo)
                        {
                            if(pair.Value.IsDead)
                            {
                                deadCount++;
                            }
                        }
                        if(deadCount == 3)
                        {
							_isHappend = true;
							Level.StopSniper(false);
							_delayBeforeShowResult = DELAY_BEFORE_SHOW_RESULT;
                        }
						
						// This stays -1 unless a stopped runner is checked. Each later stopped
						// runner overwrites it, so the last stopped one in the order 1, 2, 3
						// decides the direction test, and a positive value means the last shot
						// went toward that runner.
						float dotDirectionShot = -1.0f;
						Action<RunAnimationScript> verifyRunner = (runner)=>{
							if(runner != null)
							{
								if(!runner.StopAnimation)	
								{
									return;
								}
								dotDirectionShot = Vector3.Dot(Level.LastShotDirection, runner.transform.position - _mainCamera.transform.position);
								// A stopped runner this close to RunPoints[1] ends the level, but
								// the remaining runners and the panic test still run in the same
								// check.
								if((runner.transform.position- runner.RunPoints[1]).magnitude <=10.0f)
								{
									_isHappend = true;
									Level.StopSniper(false);
					
									_delayBeforeShowResult = DELAY_BEFORE_SHOW_RESULT;
								}
							}
						};
						verifyRunner(_scruptSold1);
						verifyRunner(_scruptSold2);
						verifyRunner(_scruptSold3);
						
						if(!_isPanic)
						{
							if((Level.IsBigShot && _bigShot < Level.ShotCount && dotDirectionShot > 0.0f) || 	(Level.IsSilencerShot && _silShot < Level.ShotCount	&& dotDirectionShot > 0.0f) || deadCount > 0)
							{
								// In this class the shot flags are cleared only here, when the
								// panic starts.
								Level.IsBigShot = false;	Level.IsSilencerShot = false;
								
								RunAnimationScript runScript = _runSoldier1.GetComponent<RunAnimationScript>();
								if(runScript != null)
								{
									runScript.ToRun();
									// The float overload of Random.Range includes both ends, and
									// each runner draws its own factor between 2 and 3.
									runScript.meshMoveSpeed *= UnityEngine.Random.Range(2.0f, 3.0f);
								}
								runScript = _runSoldier2.GetComponent<RunAnimationScript>();
								if(runScript != null)
								{
									runScript.ToRun();
									runScript.meshMoveSpeed *= UnityEngine.Random.Range(2.0f, 3.0f);
								}
								runScript = _runSoldier3.GetComponent<RunAnimationScript>();
								if(runScript != null)
								{
									runScript.ToRun();
									runScript.meshMoveSpeed *= UnityEngine.Random.Range(2.0f, 3.0f);
								}
								
								_isPanic = true;
							}
						}
					}
				}
			}
        }
   }
}
