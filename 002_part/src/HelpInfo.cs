/*
 * Shows a localized help popup for one of three statistics. Start picks the body text from the
 * serialized Info value. Click loads the "Messages/HelpInformation" prefab and fills its title,
 * body and button. The _isMessWind flag blocks a second popup until the window's ok action clears
 * it.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class HelpInfo: MonoBehaviour
{
	bool _isMessWind;
	[SerializeField]
	public InfoType Info;
	string _info;
	private void Start()
	{
		_info = "";
		switch (Info)
		{
			case InfoType.Clicks:
				_info = LocalizationManager.Instance.LocalizationCollection.String180;
				break;
			case InfoType.Accuracy:
				_info = LocalizationManager.Instance.LocalizationCollection.String181;
				break;
			case InfoType.Cartridges:
			_info = LocalizationManager.Instance.LocalizationCollection.String189;
				break;
		}
	}

	// Update is called once per frame
	private void Update()
	{
	}

	public void Click()
	{
		// The flag is reset only inside the ok callback below, so clicks are ignored until the
		// window invokes ActionOk.
		if(_isMessWind)
			return;

		_isMessWind = true;
		ShowОк(LocalizationManager.Instance.LocalizationCollection.String25, _info, ()=>
		{
			_isMessWind = false;
		}, (prefab) => {
			return Object.Instantiate<GameObject>(prefab);
		});
	}

	/// <summary>
	/// If the delegate is null or the resource is not found, nothing is shown and ok is never
	/// invoked.
	/// </summary>
	public void ShowОк(string header, string content, Action ok, Func<GameObject, GameObject> instanciate)
	{
		if (instanciate != null) {
			var prefab = Resources.Load("Messages/HelpInformation") as GameObject;
			if (prefab != null) {
				var messageWnd = instanciate(prefab).GetComponent<MessageWND>();
				messageWnd.Capiton.text = header;
				messageWnd.Content.text =content;
				messageWnd.OkButton.text = "Ok";
				messageWnd.ActionOk = ok;
			}
		}
	}
	public enum InfoType
	{
	Clicks,
	Accuracy,
	Cartridges
	}
}
