using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Forward navigation button, shown only in the Russian localization.
/// </summary>
public class NextButton : BaseNextBack
{
	[SerializeField] public Text TextButton;

	void Start ()
	{
		// Any collection other than RuLocalization hides the button.
		if (!(LocalizationManager.Instance.LocalizationCollection is RuLocalization))
		{
			gameObject.SetActive (false);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
