/*
 * Fills a header Text and four body Text fields once, at Start, from the current
 * LocalizationManager collection. The labels show whatever language is loaded when the scene
 * starts and are never updated afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

public class AboutGame : MonoBehaviour
{
	[SerializeField] public Text TextHeader;

	[SerializeField] public Text Text1;

	[SerializeField] public Text Text2;

	[SerializeField] public Text Text3;

	[SerializeField] public Text Text4;

	void Start ()
	{
		TextHeader.text = LocalizationManager.Instance.LocalizationCollection.String172;
		Text1.text = LocalizationManager.Instance.LocalizationCollection.String173;
		Text2.text = LocalizationManager.Instance.LocalizationCollection.String174;
		Text3.text = LocalizationManager.Instance.LocalizationCollection.String175;
		Text4.text = LocalizationManager.Instance.LocalizationCollection.String176;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
