/*
 * Runs a mission with two crouching shooters on an enemy building. In one start out of three, the
 * second crouching soldier is disabled and a running soldier is kept; otherwise the running
 * soldier is disabled. Every six seconds during battle, a loud shot or more than five shots since
 * the last reaction makes the crouching soldiers retarget. A count of exactly two dead targets
 * ends the mission with this level's points.
 */
using UnityEngine;
using System.Collections.Generic;

public class Ruin2LevelSettings : LevelSettingsBase {
	private const float DELAY_VERIFY = 6.00f;

	private float _delayVerify = DELAY_VERIFY-1f;
	private bool _isHappend = false;

	private Transform _shotingCroachSoldier1;
	private Transform _shotingCroachSoldier2;

	[SerializeField]
	private Transform _enemyBuild;
	public Transform EnemyBuild {
		get { return _enemyBuild; }
		set { _enemyBuild = value; }
	}

	private int _currentRounds;
	protected override void Start() {
		base.Start();
		PrepareGui();
		SetRandomEnvironment();

		// Random.Range with ints excludes 3, so it returns 0, 1 or 2, and only 1 is true: one
		// chance in three.
		var bDisableSecondSoldier = Random.Range(0, 3)==1;

		// The list is rewritten in place from the building's local space to world space, so it
		// must run only once. It runs before any soldier is placed.
		for(int i=0; i<RandomCroachEnemyPositions.Count; i++) {
			var item = RandomCroachEnemyPositions[i];
			item = _enemyBuild.TransformPoint(item);
			RandomCroachEnemyPositions[i] = item;
		}
		var soldiers = GameObject.FindGameObjectsWithTag("EnemySoldier");
		foreach(var soldier in soldiers) {
			if(soldier.transform.name == "ShotingCroachSoldier1") {
				_shotingCroachSoldier1 = soldier.transform;
				if(null != _shotingCroachSoldier1) {
					SetRandomCroachSoldierPosition(_shotingCroachSoldier1);
				}
			} else
			if(soldier.transform.name == "ShotingCroachSoldier2") {
				// Disabling the second soldier leaves its field null, so the retarget step below
				// skips it.
				if(bDisableSecondSoldier) {
					soldier.SetActive(false);
				} else {
					_shotingCroachSoldier2 = soldier.transform;
					if(null != _shotingCroachSoldier2) {
						SetRandomCroachSoldierPosition(_shotingCroachSoldier2);
					}
				}
			} else
				if(soldier.transform.name == "RunSoldier") {
					if(!bDisableSecondSoldier) {
						soldier.SetActive(false);
					}
				}
		}
	}

	protected override void Update() {
		base.Update();

		if(Level.IsSniperKilled) {
			return;
		}

		if(Level.IsLevelTimeExpired) {
			return;
		}

		if(Level.IsExitFromBattle) {
			return;
		}

		if(_isHappend) {
			return;
		}

		if(_delayVerify > 0f) {
			_delayVerify -= Time.deltaTime;

			if(_delayVerify <= 0f) {
				_delayVerify = DELAY_VERIFY;

				// Example: ShotCount 11 with _currentRounds 5 gives 6, which is more than 5, so
				// the soldiers react.
				if(Level.IsBigShot || (Level.ShotCount - _currentRounds > 5)) {
					_currentRounds = Level.ShotCount;
					Level.IsBigShot = false;

					if(!GameSettings.IsArcade) {

						if(null != _shotingCroachSoldier1) {
							ShotingCroachSoldier script = _shotingCroachSoldier1.GetComponent<ShotingCroachSoldier>();
							if(script != null) {
								script.UpdateShotTargetAfterSniperBoom();
							}
						}

						if(null != _shotingCroachSoldier2) {
							ShotingCroachSoldier script = _shotingCroachSoldier2.GetComponent<ShotingCroachSoldier>();
							if(script != null) {
								script.UpdateShotTargetAfterSniperBoom();
							}
						}
					}
				}

				int count = 0;
				foreach(KeyValuePair<int, TargetInfo> pair in Level.TargetsInfo) {
					if(pair.Value.IsDead) {
						count++;
					}
				}

				// Checks happen only every six seconds, so two kills within one interval still end
				// the mission at the next check.
				if(count == 2) {
					_isHappend = true;
					Level.Points = Points;
					Level.StopSniper(false);
					_delayBeforeShowResult = DELAY_BEFORE_SHOW_RESULT;
				}
			}
		}


	}
}
