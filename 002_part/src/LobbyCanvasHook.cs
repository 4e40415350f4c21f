using UnityEngine;

public class LobbyCanvasHook : MonoBehaviour {
	public delegate void CanvasHook();

	public CanvasHook OnAddPlayerHook;

	/// <summary>
	/// The add player button's handler. Does nothing if no handler is assigned.
	/// </summary>
	public void UIAddPlayer () {
		if(OnAddPlayerHook != null) {
			OnAddPlayerHook();
		}
	}
}
