using UnityEngine;
using UnityEngine.UI;

public class Wiki : MonoBehaviour {
	[SerializeField]
	public Text TextHeader;

	[SerializeField]
	public Text TextInfo;

	// Use this for initialization
	void Start () {
		TextHeader.text = LocalizationManager.Instance.LocalizationCollection.String178;
		// Outside the Russian localization the info text is replaced with a notice, so content
		// appears only in that one.
		if (!(LocalizationManager.Instance.LocalizationCollection is RuLocalization))
		{
			TextInfo.text = "Not available for this region";
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
