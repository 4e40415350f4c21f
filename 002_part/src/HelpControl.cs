/*
 * At Start, copies fourteen localized strings from the current localization collection into the
 * matching Text labels. Every field must be assigned: a missing one stops Start at that line, and
 * the labels after it stay unset.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpControl : MonoBehaviour
{
	[SerializeField] public Text TextHeader;

	[SerializeField] public Text TextControl;
	
	[SerializeField] public Text TextFire;
	
	[SerializeField] public Text TextMenu;
	
	[SerializeField] public Text TextAuto;
	
	[SerializeField] public Text TextCorrect;

	[SerializeField] public Text TextZoom;

	[SerializeField] public Text TextScope;

	[SerializeField] public Text TextWeapon;

	[SerializeField] public Text TextMode;

	[SerializeField] public Text TextDropDown;


	[SerializeField] public Text TextCorrector;

	[SerializeField] public Text TextColor;


	[SerializeField] public Text TextWheel;


	void Start ()
	{
		// String159 is also the header used by Help, so both screens share one title string.
		TextHeader.text = LocalizationManager.Instance.LocalizationCollection.String159;
		TextControl.text = LocalizationManager.Instance.LocalizationCollection.String160;
		TextFire.text = LocalizationManager.Instance.LocalizationCollection.String161;
		// The indices do not follow field order: Menu uses 165 and Auto 164, and Zoom uses 162 and
		// Correct 163. Any edit must keep each label paired with its own index.
		TextMenu.text = LocalizationManager.Instance.LocalizationCollection.String165;
		TextAuto.text = LocalizationManager.Instance.LocalizationCollection.String164;
		TextZoom.text = LocalizationManager.Instance.LocalizationCollection.String162;
		TextCorrect.text = LocalizationManager.Instance.LocalizationCollection.String163;
		TextWheel.text = LocalizationManager.Instance.LocalizationCollection.String179;
		TextScope.text = LocalizationManager.Instance.LocalizationCollection.String166;
		TextWeapon.text = LocalizationManager.Instance.LocalizationCollection.String167;
		TextMode.text = LocalizationManager.Instance.LocalizationCollection.String168;
		TextDropDown.text = LocalizationManager.Instance.LocalizationCollection.String169;
		TextCorrector.text = LocalizationManager.Instance.LocalizationCollection.String170;
		TextColor.text = LocalizationManager.Instance.LocalizationCollection.String171;
	}
	
	// Update is called once per frame
	void Update ()
	{
	}


}
