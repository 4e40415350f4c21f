using System.Collections.Generic;
using UnityEngine.Networking;
using UnityEngine.Networking.Match;
using UnityEngine.SceneManagement;

/// <summary>
/// The game's network manager: the offline canvas with the duel button, the match maker's canvas
/// where the player joins the duel, and the online canvas that leaves it.
/// </summary>
public class MultiplayerManager : NetworkManager {
	public static MultiplayerManager s_Singleton;

	public OfflineCanvasControl offlineCanvas;
	public LobbyCanvasControl matchMakerCanvas;
	public CanvasControl onlineCanvas;
	public CanvasControl popupCanvas;

	void Start() {
		s_Singleton = this;
		SceneManager.sceneLoaded += (scene, mode) => offlineCanvas.OnLevelWasLoaded();
		offlineCanvas.Show();
	}

	/// <summary>
	/// A duel is a quick match: the first match with room is joined, otherwise a new one is made
	/// and hosted.
	/// </summary>
	public new void StartMatchMaker() {
		base.StartMatchMaker();
		matchMaker.ListMatches(0, 1, "", true, 0, 0, OnMatchList);
	}

	public override void OnMatchList(bool success, string extendedInfo, List<MatchInfoSnapshot> matchList) {
		if(success && matchList.Count > 0) {
			matchMaker.JoinMatch(matchList[0].networkId, "", "", "", 0, 0, OnMatchJoined);
			return;
		}
		matchMaker.CreateMatch(matchName, matchSize, true, "", "", "", 0, 0, OnMatchCreate);
	}

	public override void OnStartClient(NetworkClient client) {
		onlineCanvas.Show();
		onlineCanvas.canvas.GetComponent<ConnectionCanvasHook>().OnExitHook = StopHost;
	}

	public override void OnStopClient() {
		matchMakerCanvas.Hide();
		offlineCanvas.Show();
	}
}
