/*
 * Exposes a connection canvas's button and texts, and forwards its exit UI event to an optional
 * callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConnectionCanvasHook : MonoBehaviour {
	public delegate void CanvasHook();

	public CanvasHook OnExitHook; 

	public Button firstButton;
	public Text titleText;
	public Text messagText;
	
	public void UIExit () {
		if(OnExitHook != null) {
			OnExitHook();
		}
	}
}
