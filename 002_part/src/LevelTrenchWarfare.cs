/*
 * Runs one mission's level logic. On start it fits terrain drawing to the graphics settings and
 * randomizes the environment. Every few seconds while the battle is still running, it checks
 * whether the enemy sniper is dead. Once that happens it stops the sniper and starts the delay
 * before the result screen.
 */
using UnityEngine;

public class LevelTrenchWarfare : LevelSettingsBase {
	private const float DELAY_VERIFY = 6.00f;

	/// <summary>
	/// Starting one second short of the period puts the first check at five seconds, and each later
	/// check six seconds after the one before.
	/// </summary>
	private float _delayVerify = DELAY_VERIFY - 1f;
	private bool _isHappend = false;
	private int _targetCount;

	protected override void Start() {
		base.Start();
		if(!GameSettings.IsDrawInstansing) {
			GetComponent<Terrain>().drawTreesAndFoliage = false;
		} else {
			GetComponent<Terrain>().detailObjectDistance = GameSettings.GrassRange;
			GetComponent<Terrain>().treeDistance = GameSettings.TreeRange;
		}
		PrepareGui();
		SetRandomEnvironment(680.0f, 730.0f, 20.0f, 35.0f, 65.0f, 88.0f, 9, 21);
		_targetCount = 1;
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

		// After the mission ends, this flag stops any further checks.
		if(_isHappend) {
			return;
		}

		if(_delayVerify > 0f) {
			_delayVerify -= Time.deltaTime;

			if(_delayVerify <= 0f) {
				_delayVerify = DELAY_VERIFY;

				if(Level.IsEnemySniperKilled) {
					_isHappend = true;
					Level.StopSniper(false);
					_delayBeforeShowResult = DELAY_BEFORE_SHOW_RESULT;
				}
			}
		}
	}
}
