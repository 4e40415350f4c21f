/*
 * At Start, sets the header from the localization collection and fills labels according to
 * HelpType. For any localization other than RuLocalization, it writes hard-coded English text into
 * the labels that type uses; the Ammunition type also replaces the header. For RuLocalization it
 * leaves every numbered label as it is in the scene. It only appends a suffix to the header, or
 * replaces the header for Ammunition. Only the labels a type touches need to be assigned for that
 * type.
 */
using UnityEngine;
using UnityEngine.UI;

public class Help : MonoBehaviour
{
	[SerializeField] public Text TextHeader;
	/// <summary>
	/// Chooses which branch of each switch in Start runs.
	/// </summary>
	[SerializeField] public TypeHelp HelpType;

	[SerializeField] public Text Text1;
	[SerializeField] public Text Text2;
	[SerializeField] public Text Text3;
	[SerializeField] public Text Text4;
	[SerializeField] public Text Text5;
	[SerializeField] public Text Text6;
	[SerializeField] public Text Text7;
	[SerializeField] public Text Text8;
	[SerializeField] public Text Text9;
	[SerializeField] public Text Text10;
	[SerializeField] public Text Text11;

	void Start ()
	{
		TextHeader.text = LocalizationManager.Instance.LocalizationCollection.String159;
		// Every non-Ru localization takes this English branch.
		if (!(LocalizationManager.Instance.LocalizationCollection is RuLocalization))
		{
			switch (HelpType)
			{
				case TypeHelp.Rifle:
					Text1.text = "Vertical amendment (click in meters, in thousandths or MOA depending on the weapon). Move your finger to the left or to the right.";
					Text2.text = "Horizontal amendments (click in meters, in thousandths or MOA depending on the weapon). Move your finger to the up or to the down.";
					Text3.text = "Clicks of flywheels amendments.";
					Text4.text = "Moving control.";
					Text5.text = "Aiming.";
					Text6.text = "";
					Text7.text = "Ballistic table.";
					Text8.text = "Fire (shoot).";
					Text9.text = "Standing or sitting mode.";
					Text10.text = "Turning control camera: up - down, right - left (while aiming much slower).";
			        Text11.text = "Switching between weapons, binoculars or weather station. Highlighting of the sight reticle.";
					break;
				case TypeHelp.Binoculars:
					Text1.text = "The distance to the target in meters.";
					Text2.text = "Reticle of  the binoculars with rangefinder.";
                    Text3.text = "Speed in meters per second for a moving target.";
					break;
				case TypeHelp.Meteo:
					Text1.text = "Vertical clicks (not for metric wheels: CVD, VSS, VSK-94, SVU).";
					Text2.text = "Horizontal clicks (arrow shows the direction).";
					Text3.text = "Delete characters from the input field.";
					Text4.text = "Switching between the weather station and calculator.";
					Text5.text = "Calculation of the corrections in the distance.";
                    Text6.text = "Distance input field.";
					break;
			    case TypeHelp.Ammunition:
			        // Overrides the String159 header set above.
			        TextHeader.text = "Information about the weapon";
			        Text1.text = "Caliber";
                    Text2.text = "The button information about sight reticle";
			        Text3.text = "Price corrections clicks. If no meters (as here), it means the angular value which deviates sight. 1 mil. ≈ 1 thousand, 1 thousand = 10 cm. If clicks in meters, it is sufficient to assume that the click - is the range which will offset the hit point.";
			        Text4.text = "The number of cartridges of this caliber are available for use. There is a 390 rounds of 9 mm";
			        Text5.text = "The accuracy hit. On the one hundred meters 1 MOA = 2,9089sm. For this weapon 7.5 cm at 100 meters, or 22.5 cm at 300 meters.";
			        Text6.text = "The effective range of weapons (limit of the use)";
			        break;
			}
		}
		else
		{
			// Here the final header is String159 followed by the appended phrase, so both parts
			// together form what is shown.
			switch (HelpType)
			{
				case TypeHelp.Rifle:
			        TextHeader.text += " оружием.";
				break;
				case TypeHelp.Binoculars:
			        TextHeader.text += " биноклем с дальномером.";
			        break;
				case TypeHelp.Meteo:
			        TextHeader.text += " баллистическим калькулятором.";
			        break;
				case TypeHelp.Ammunition:
			        TextHeader.text = "Характеристики оружия";
			        break;
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// Unity stores enum fields as integers, so reordering these values changes what existing
	/// scenes select.
	/// </summary>
	public enum TypeHelp
	{
		Rifle,
		Binoculars,
		Meteo,
		Ammunition,
	}
}
