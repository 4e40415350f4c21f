/*
 * Once the lobby canvas is shown, its hook's add-player button is wired up. That button hides the
 * popup canvas and adds a player whose controller id equals the first client's current controller
 * count, for example id 1 when one controller exists.
 */
using UnityEngine;
using UnityEngine.Networking.Match;
using UnityEngine.Networking;



[System.Serializable]
public class LobbyCanvasControl : CanvasControl {
	public override void Show() {

		base.Show();

		LobbyCanvasHook hook = canvas.GetComponent<LobbyCanvasHook>();
		if(null == hook) {
			return;
		}
		hook.OnAddPlayerHook = OnGUIAddPlayer;

	}

	public void OnGUIAddPlayer() {
		MultiplayerManager.s_Singleton.popupCanvas.Hide();
		ClientScene.AddPlayer((short) NetworkClient.allClients[0].connection.playerControllers.Count);
	}
}
