/*
 * Runs a mission with no scripted soldiers. After the shared setup, Update clears the shot-noise
 * flags every six seconds during battle. It ends the mission once five or more targets are dead.
 */
using UnityEngine;
using System.Collections.Generic;

public class Ruin4LevelSetting : LevelSettingsBase {
	private const float DELAY_VERIFY = 6.00f;

	/// <summary>
	/// The first check runs after five seconds, and later checks every six.
	/// </summary>
	private float _delayVerify = DELAY_VERIFY-1f;
	private bool _isHappend = false;

	protected override void Start() {
		base.Start();
		PrepareGui();
		SetRandomEnvironment();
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

				// Both flags are reset, but no soldier reacts to them in this level.
				if(Level.IsBigShot || Level.IsSilencerShot) {
					Level.IsSilencerShot = false;
					Level.IsBigShot = false;
				}

				int count = 0;
				foreach(KeyValuePair<int, TargetInfo> pair in Level.TargetsInfo) {
					if(pair.Value.IsDead) {
						count++;
					}
				}

				// Needs five dead; kills between two checks may take the count past five.
				if(count >= 5) {
					_isHappend = true;
					Level.StopSniper(false);
					_delayBeforeShowResult = DELAY_BEFORE_SHOW_RESULT;
				}
			}
		}
	}
}
