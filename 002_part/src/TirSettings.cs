/*
 * Sets up the shooting range. On start it clears level state, calls DistributeCartridgies with
 * 200, reports the level start and opens a settings dialog. The dialog's toggles set a wind flag
 * and five spawn-position flags that exclude each other. Its OK action applies them: wind off
 * zeroes the wind and disables the wind zone object, and the player moves to the matching spawn
 * point.
 */
using UnityEngine;

public class TirSettings : UnityEngine.MonoBehaviour {
	/// <summary>
	/// The defaults are wind on and the first spawn position.
	/// </summary>
	bool _includingWind = true;
	bool _isFirstPos = true;
	bool _isSecondPos = false;
	bool _isThirdPos = false;
	bool _isForthPos = false;
	bool _isFifthPos = false;

	void Start () {
		Level.Clear();
		LevelSettingsBase.DistributeCartridgies(200);
        SceneHelper.LevelStarted();

        SettingWindow();
	}

	void Update () {
	}

	void SettingWindow() {
		var oMessageBox = Resources.Load("Messages/TirDialog") as GameObject;
		if(null != oMessageBox) {
			var message = GameObject.Instantiate(oMessageBox).GetComponent<TirMessage>();
			message.Capiton.text = LocalizationManager.Instance.LocalizationCollection.String6;
			message.Content1.text = LocalizationManager.Instance.LocalizationCollection.String19;
			message.Content2.text = LocalizationManager.Instance.LocalizationCollection.String20;
			message.Content3.text = LocalizationManager.Instance.LocalizationCollection.String21;
			message.Content4.text = LocalizationManager.Instance.LocalizationCollection.String200;
			message.Content5.text = LocalizationManager.Instance.LocalizationCollection.String201;
			message.Content6.text = LocalizationManager.Instance.LocalizationCollection.String202;
			message.OkButton.text = LocalizationManager.Instance.LocalizationCollection.String18;
			message.ActionOk = () => {
				if(!_includingWind) {
					WeaponState.Environment.SpeedWind = 0;
					WeaponState.Environment.SpeedWindVector = Vector3.zero;
					// If the first wind object name isn't found, a second name is tried.
					var windZone = GameObject.Find("WindZone");
					if(null == windZone) {
						windZone = GameObject.Find("EGWindZone");
					}
					if(windZone != null) {
						windZone.SetActive(false);
					}
				}

				var player = GameObject.FindGameObjectWithTag("Player");
				if(null != player) {
					GameObject playerPos = null;
					// If no flag is set, the else branch picks PlayerSpawn4, the same as the fifth
					// choice. That happens when, for example, only the first toggle was switched
					// off.
					if(_isFirstPos ) {
						playerPos = GameObject.Find("PlayerSpawn");
					} else if(_isSecondPos) {
						playerPos = GameObject.Find("PlayerSpawn1");
					} else if(_isThirdPos) {
						playerPos = GameObject.Find("PlayerSpawn2");
					} else if(_isForthPos) {
						playerPos = GameObject.Find("PlayerSpawn3");
					} else {
						playerPos = GameObject.Find("PlayerSpawn4");
					}
					// Unity's implicit bool check also treats a destroyed object as missing.
					if(playerPos) {
						player.transform.position = playerPos.transform.position;
					}
				}

			};
			message.Action1 = (res) => {
				_includingWind = res;
			};
			// Turning a position on clears the other four flags; turning it off clears only its
			// own flag.
			message.Action2 = (res) => {
				_isFirstPos = res;
				if(_isFirstPos) {
					_isSecondPos = false;
					_isThirdPos = false;
					_isForthPos = false;
					_isFifthPos = false;
				}
			};
			message.Action3 = (res) => {
				_isSecondPos = res;
				if(_isSecondPos) {
					_isFirstPos = false;
					_isThirdPos = false;
					_isForthPos = false;
					_isFifthPos = false;
				}
			};
			message.Action4 = (res) => {
				_isThirdPos = res;
				if(_isThirdPos) {
					_isFirstPos = false;
					_isSecondPos = false;
					_isForthPos = false;
					_isFifthPos = false;
				}
			};
			message.Action5 = (res) => {
				_isForthPos = res;
				if(_isForthPos) {
					_isFirstPos = false;
					_isSecondPos = false;
					_isThirdPos = false;
					_isFifthPos = false;
				}
			};
			message.Action6 = (res) => {
				_isFifthPos = res;
				if(_isFifthPos) {
					_isFirstPos = false;
					_isSecondPos = false;
					_isThirdPos = false;
					_isForthPos = false;
				}
			};
		}
	}
}
