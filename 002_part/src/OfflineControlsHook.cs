using UnityEngine;
using UnityEngine.UI;

public class OfflineControlsHook : MonoBehaviour {
	public delegate void CanvasHook();

	public CanvasHook OnStartDuel;

	public Button firstButton;

	/// <summary>
	/// The duel button's handler. Does nothing if no handler is assigned.
	/// </summary>
	public void UIStartDuel () {
		if(OnStartDuel != null) {
			OnStartDuel();
		}
	}
}
