/*
 * Runs a mission with two enemy snipers and a crouching shooter. Start places each one at a random
 * spot from the sniper, standing or crouch spawn sets. Every six seconds during battle, the
 * snipers retarget after a loud or silenced shot. The crouching soldier is revived as a fresh copy
 * while the revive limit allows, and it retargets after enough shots. Three or more dead targets
 * end the mission.
 */
using UnityEngine;
using System.Collections.Generic;

public class Ruin3LevelScene : LevelSettingsBase {
	private const float DELAY_VERIFY = 6.00f;

	/// <summary>
	/// The first check runs after five seconds, and later checks every six.
	/// </summary>
	private float _delayVerify = DELAY_VERIFY-1f;
	private Transform _shotingStandingSoldier1;
	private Transform _shotingStandingSoldier2;
	protected Transform _shotingCroachSoldier;
	private int _currentRounds;
	private bool _isHappend = false;

	protected override void Start() {
		base.Start();
		PrepareGui();
		SetRandomEnvironment();

		var soldiers = GameObject.FindGameObjectsWithTag("EnemySoldier");
		foreach(var soldier in soldiers) {
			if(soldier.transform.name == "SniperSoldier1") {
				_shotingStandingSoldier1 = soldier.transform;
				if(null != _shotingStandingSoldier1) {
					SetRandomSniperSoldierPosition(_shotingStandingSoldier1);
				}
			}
			if(soldier.transform.name == "SniperSoldier2") {
				_shotingStandingSoldier2 = soldier.transform;
				if(null != _shotingStandingSoldier2) {
					SetRandomSoldierPosition(_shotingStandingSoldier2);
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

				// Only the silencer flag is cleared here. IsBigShot must stay set for the
				// crouch-soldier check below and is cleared after it.
				if(Level.IsBigShot || Level.IsSilencerShot) {
					Level.IsSilencerShot = false;

					if(!GameSettings.IsArcade) {

						if(null != _shotingStandingSoldier1) {
							SniperAnimation script = _shotingStandingSoldier1.GetComponent<SniperAnimation>();
							if(script != null) {
								script.UpdateShotTargetAfterSniperBoom();
							}
						}

						if(null != _shotingStandingSoldier2) {
							SniperAnimation script = _shotingStandingSoldier2.GetComponent<SniperAnimation>();
							if(script != null) {
								script.UpdateShotTargetAfterSniperBoom();
							}
						}
					}
				}

				if(null != _shotingCroachSoldier && (CurrentResurrectionCroachCount < ResurrectionCroachCount) ) {
					// The clone gets a new instance id, so the next revive waits until the copy is
					// in TargetsInfo.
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

				if(!GameSettings.IsArcade) {
					// stepShoot is the number of shots since the crouching soldier last
					// retargeted. Because && binds tighter than ||, a loud shot needs more than 2
					// shots and a quiet one needs more than 8. For example, a big shot with 3
					// shots retargets, while 8 quiet shots do not.
					int stepShoot = Level.ShotCount - _currentRounds;
					if(Level.IsBigShot && (stepShoot > 2) || (stepShoot > 8)) {
						_currentRounds = Level.ShotCount;
						if(null != _shotingCroachSoldier) {
							ShotingCroachSoldier script = _shotingCroachSoldier.GetComponent<ShotingCroachSoldier>();
							if(script != null) {
								script.UpdateShotTargetAfterSniperBoom();
							}
						}
					}
				}

				// This is cleared only after both checks above have read it.
				if(Level.IsBigShot) {
					Level.IsBigShot = false;
				}

				int count = 0;
				foreach(KeyValuePair<int, TargetInfo> pair in Level.TargetsInfo) {
					if(pair.Value.IsDead) {
						count++;
					}
				}

				// Needs three dead; a revived soldier may take the count past three.
				if(count >= 3) {
					_isHappend = true;
					Level.StopSniper(false);
					_delayBeforeShowResult = DELAY_BEFORE_SHOW_RESULT;
				}
			}
		}
	}
}
