/*
 * Sets up the training scene. On start it loads the instruction text and two example sprites, then
 * opens a message box that shows them. The box's OK action does nothing.
 */
using UnityEngine;

public class Training1 : MonoBehaviour {
	private Sprite _ex1;
	private Sprite _ex2;
	private string text;

	void Start () {
		// Text and sprites are loaded before SettingWindow reads them.
		text = LocalizationManager.Instance.LocalizationCollection.String184;
		_ex1 = Resources.Load<Sprite>("Textures/ex1");
		_ex2 = Resources.Load<Sprite>("Textures/ex2");
		SettingWindow();
	}

	void Update () {
	}

	void SettingWindow() {
		var oMessageBox = Resources.Load("Messages/TrainingMessage") as GameObject;
		if(null != oMessageBox) {
			var message = GameObject.Instantiate(oMessageBox).GetComponent<TrainingMessage>();
			// The caption is a fixed literal and is not taken from the localization collection.
			message.Capiton.text = "Инструкция";
			message.Content.text = text;
			message.OkButton.text = LocalizationManager.Instance.LocalizationCollection.String18;

			message.Image1.sprite = _ex1;
			message.Image2.sprite = _ex2;

			message.ActionOk = () => {
			};

		}
	}
}
