/*
 * Runs a mission with one standing and one crouching shooter. Start randomizes the environment and
 * places each soldier it finds by tag and name. Every six seconds during battle, Update revives
 * each soldier as a fresh copy at a new random spot, if its current instance is in
 * Level.TargetsInfo and the revive limit allows it. Loud or repeated shooting makes the soldiers
 * retarget. Four or more dead targets end the mission with this level's points.
 */
using UnityEngine;
using System.Collections.Generic;

public class Ruin1LevelSettings : LevelSettingsBase {
	private const float DELAY_VERIFY = 6.00f;

	/// <summary>
	/// The first check runs after five seconds, and later checks every six.
	/// </summary>
	private float _delayVerify = DELAY_VERIFY-1f;
	protected Transform _shotingStandingSoldier;
	protected Transform _shotingCroachSoldier;
	private int _currentRounds;
	private bool _isHappend = false;

	protected override void Start() {
		base.Start();
		PrepareGui();
		SetRandomEnvironment();

		// Only objects tagged EnemySoldier with these exact names get positioned; any others are
		// left alone.
		var soldiers = GameObject.FindGameObjectsWithTag("EnemySoldier");
		foreach(var soldier in soldiers) {
			if(soldier.transform.name == "ShotingStandingSoldier") {
				_shotingStandingSoldier = soldier.transform;
				if(null != _shotingStandingSoldier) {
					SetRandomSoldierPosition(_shotingStandingSoldier);
				}
			}
			if(soldier.transform.name == "ShotingCroachSoldier") {
				_shotingCroachSoldier = soldier.transform;
				if(null != _shotingCroachSoldier) {
					SetRandomCroachSoldierPosition(_shotingCroachSoldier);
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

				if(CurrentResurrectionStandingCount < ResurrectionStandingCount) {
					// The clone has a new instance id, so the next revive waits until the copy
					// itself appears in TargetsInfo. The previous object stays in the scene.
					if(null != _shotingStandingSoldier && Level.TargetsInfo.ContainsKey(_shotingStandingSoldier.GetInstanceID())) {
						var resurrectionSoldier = GameObject.Instantiate(_shotingStandingSoldier.gameObject);
						if(null != resurrectionSoldier) {
							// Later checks and retargeting follow the newest copy.
							_shotingStandingSoldier = resurrectionSoldier.transform;

							var script = _shotingStandingSoldier.GetComponent<ShotingStandingScript>();
							if(null != script) {
								script.Resurrection();
							}

							SetRandomSoldierPosition(_shotingStandingSoldier);
						}
					}
				}

				if(null != _shotingCroachSoldier && (CurrentResurrectionCroachCount < ResurrectionCroachCount) ) {
					if( Level.TargetsInfo.ContainsKey(_shotingCroachSoldier.GetInstanceID())) {
						var resurrectionSoldier = GameObject.Instantiate(_shotingCroachSoldier.gameObject);
						if(null != resurrectionSoldier) {
							_shotingCroachSoldier = resurrectionSoldier.transform;

							var script = _shotingCroachSoldier.GetComponent<ShotingCroachSoldier>();
							if(null != script) {
								script.Resurrection();
							}

							SetRandomCroachSoldierPosition(_shotingCroachSoldier);
						}
					}
				}

				// Soldiers retarget on a loud shot, on being spotted in Walk mode, or after more
				// than 5 shots since the last reaction, e.g. ShotCount 12 against _currentRounds
				// 6.
				if(Level.IsBigShot || ((WeaponState.WalkMode == SniperState.Walk) && IsDetectSniper()) || (Level.ShotCount - _currentRounds > 5)) {
					// Storing the shot count resets the count of more than five shots for the next
					// reaction.
					_currentRounds = Level.ShotCount;
					Level.IsBigShot = false;

					// In arcade mode the shot tracking is still reset, but no soldier retargets.
					if(!GameSettings.IsArcade) {
						if(null != _shotingStandingSoldier) {
							ShotingStandingScript script = _shotingStandingSoldier.GetComponent<ShotingStandingScript>();
							if(script != null) {
								script.UpdateShotTargetAfterSniperBoom();
							}
						}

						if(null != _shotingCroachSoldier) {
							ShotingCroachSoldier script = _shotingCroachSoldier.GetComponent<ShotingCroachSoldier>();
							if(script != null) {
								script.UpdateShotTargetAfterSniperBoom();
							}
						}
					}
				}
				// Dead targets are counted from scratch at each check.
				int count = 0;
				foreach(KeyValuePair<int, TargetInfo> pair in Level.TargetsInfo) {
					if(pair.Value.IsDead) {
						count++;
					}
				}

				// Four dead end the mission; kills between two checks may take the count past four.
				if(count >= 4) {
					_isHappend = true;
					Level.Points = Points;
					Level.StopSniper(false);
					_delayBeforeShowResult = DELAY_BEFORE_SHOW_RESULT;
				}
			}
		}

	}
}
