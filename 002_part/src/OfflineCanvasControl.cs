/*
 * Builds the offline menu canvas. Showing it hides the online canvas, creates a persistent
 * level-result object after a networked level, and hooks the duel button to restart matchmaking.
 * Hiding it also destroys that result object. After a level load it selects the first button again
 * for keyboard or gamepad navigation.
 */
using UnityEngine;
using UnityEngine.EventSystems;


[System.Serializable]
public class OfflineCanvasControl : CanvasControl {
	[SerializeField]
	public GameObject prefabResult;

	private GameObject m_LevelResult;

	public override void Show() {

		base.Show();

		if(null == MultiplayerManager.s_Singleton) {
			return;
		}

		if(MultiplayerManager.s_Singleton != null) {
			MultiplayerManager.s_Singleton.onlineCanvas.Hide();
		}

		// The result object is created only when the network-level flag is set. The flag is
		// cleared either way, so a later Show won't build another one.
		if(null == m_LevelResult) {
			if(Level.IsNetworkWasLoaded) {
				m_LevelResult = GameObject.Instantiate(prefabResult, Vector3.zero, Quaternion.identity);
				// Any object LevelResult passes to this callback is also kept across scene loads.
				m_LevelResult.GetComponent<LevelResult>().CallbackToCreator = (o) => {
					GameObject.DontDestroyOnLoad(o);
				};
				GameObject.DontDestroyOnLoad(m_LevelResult);
			}
			Level.IsNetworkWasLoaded = false;
		}

		OfflineControlsHook hook = canvas.GetComponent<OfflineControlsHook>();
		if(null == hook) {
			return;
		}
		hook.OnStartDuel = OnGUIStartMatchMaker;
		// Selecting the first button lets navigation start without a pointer.
		if(null != hook.firstButton && null != EventSystem.current) {
			EventSystem.current.firstSelectedGameObject = hook.firstButton.gameObject;
			EventSystem.current.SetSelectedGameObject(hook.firstButton.gameObject);
		}
	}

	public override void Hide() {
		base.Hide();

		if(null == m_LevelResult) {
			return;
		}
		GameObject.Destroy(m_LevelResult);
		m_LevelResult = null;
	}

	public override void OnLevelWasLoaded() {

		if(null == canvas) {
			return;
		}

		OfflineControlsHook hook = canvas.GetComponent<OfflineControlsHook>();
		if(null == hook) {
			return;
		}
		EventSystem.current.firstSelectedGameObject = hook.firstButton.gameObject;
		EventSystem.current.SetSelectedGameObject(hook.firstButton.gameObject);
	}

	/// <summary>
	/// Hides this canvas first, then stops matchmaking before starting it again, then shows the
	/// matchmaker canvas.
	/// </summary>
	public void OnGUIStartMatchMaker() {
		Hide();
		if(null == MultiplayerManager.s_Singleton) {
			return;
		}

		MultiplayerManager.s_Singleton.StopMatchMaker();
		MultiplayerManager.s_Singleton.StartMatchMaker();
		MultiplayerManager.s_Singleton.matchMakerCanvas.Show();
	}
}
