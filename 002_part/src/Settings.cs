/*
 * Backs the settings screen. Awake loads the stored preferences, and Start copies the GameSettings
 * values and localized captions into the toggles and sliders. Each handler writes its control's
 * value back to GameSettings and refreshes its label, while the quality slider works on
 * QualitySettings directly. OnDestroy saves the preferences when the screen goes away.
 */
using UnityEngine;
using UnityEngine.UI;

public class Settings : MonoBehaviour {
	[SerializeField]
	public Text TextHeader;

	[SerializeField]
	public Text LeabelSkope;

	[SerializeField]
	public Text LeabelInstansing;

	[SerializeField]
	public Text LeabelWeaponEquipment;

	[SerializeField]
	public Text LeabelTracerBullets;

	[SerializeField]
	public Text LeabelTargetDirection;

	[SerializeField]
	public Text LeabelMoveTouchType;

	[SerializeField]
	public Text LeabelRotateTouchType;

	[SerializeField]
	public Text LeabelFlyBullet;

	[SerializeField]
	public Toggle ToggleSkope;

	[SerializeField]
	public Toggle ToggleInstansing;

	[SerializeField]
	public Toggle ToggleWeaponEquipment;

	[SerializeField]
	public Toggle ToggleTracerBullets;

	[SerializeField]
	public Toggle ToggleTargetDirection;

	[SerializeField]
	public Toggle ToggleMoveTouchType;

	[SerializeField]
	public Toggle ToggleRotateTouchType;

	[SerializeField]
	public Toggle ToggleShadow;

	[SerializeField]
	public Toggle ToggleRealAtmosphere;

	[SerializeField]
	public Toggle ToggleFlyBullet;

	[SerializeField]
	public Slider SliderQuality;

	[SerializeField]
	public Text TextQuality;

	[SerializeField]
	public Slider SliderGrassRange;

	[SerializeField]
	public Text TextGrassRange;

	[SerializeField]
	public Slider SliderTreeRange;

	[SerializeField]
	public Text TextTreeRange;

	[SerializeField]
	public Slider SliderSpeedJoyRange;

	[SerializeField]
	public Text TextSpeedJoy;

	[SerializeField]
	public Text TextShadow;

	[SerializeField]
	public Text TextRealAtmosphere;

	void Awake()
	{
		// Loading in Awake puts it ahead of Start, which reads GameSettings into the controls.
		var prefs=new GameSettingsPrefs();
		prefs.Load();
	}

	void Start () {

		TextHeader.text = LocalizationManager.Instance.LocalizationCollection.String6;

		// Assigning isOn raises a Toggle's onValueChanged when the value changes, so any handler
		// bound there writes the same value back.
		ToggleSkope.isOn = GameSettings.IsEnableScopeDisplay;
	    ToggleInstansing.isOn = GameSettings.IsDrawInstansing;
		ToggleWeaponEquipment.isOn = GameSettings.IsEnableAutoZeroVertical;
		ToggleTracerBullets.isOn = GameSettings.IsUseTracerBullets;
		ToggleTargetDirection.isOn = GameSettings.IsUseTargetDirectionsCompas;
		ToggleMoveTouchType.isOn = GameSettings.IsUseMoveTouchTypeAbsolute;
		ToggleRotateTouchType.isOn = GameSettings.IsUseRotateTouchTypeAbsolute;
		ToggleShadow.isOn = GameSettings.IsShadow;
		ToggleRealAtmosphere.isOn = GameSettings.IsRealNature;
		ToggleFlyBullet.isOn = GameSettings.IsShowFlyBullet;

		LeabelSkope.text = LocalizationManager.Instance.LocalizationCollection.String7;
		LeabelInstansing.text = LocalizationManager.Instance.LocalizationCollection.String8;
		LeabelWeaponEquipment.text = LocalizationManager.Instance.LocalizationCollection.String196;
		LeabelTracerBullets.text = LocalizationManager.Instance.LocalizationCollection.String107;
		LeabelTargetDirection.text = LocalizationManager.Instance.LocalizationCollection.String199;
		LeabelMoveTouchType.text = LocalizationManager.Instance.LocalizationCollection.String203;
		LeabelRotateTouchType.text = LocalizationManager.Instance.LocalizationCollection.String204;
	    LeabelFlyBullet.text = LocalizationManager.Instance.LocalizationCollection.String237;
		TextShadow.text = LocalizationManager.Instance.LocalizationCollection.String233;
		TextRealAtmosphere.text = LocalizationManager.Instance.LocalizationCollection.String234;

		SliderQuality.minValue = 0;
		// The slider spans the indices of the defined quality levels: with six levels it runs 0 to
		// 5, and its value picks an entry in QualitySettings.names.
		SliderQuality.maxValue = (float)(QualitySettings.names.Length - 1);
		SliderQuality.value=QualitySettings.GetQualityLevel();
		TextQuality.text = LocalizationManager.Instance.LocalizationCollection.String177 + " " + QualitySettings.names[QualitySettings.GetQualityLevel()].ToLower();


        SliderGrassRange.minValue = 0;
        SliderGrassRange.maxValue = 250;
        // A Slider clamps value into its range, but the label shows GameSettings.GrassRange as
        // stored.
        SliderGrassRange.value = GameSettings.GrassRange;
        TextGrassRange.text = LocalizationManager.Instance.LocalizationCollection.String215 + " " + GameSettings.GrassRange + LocalizationManager.Instance.LocalizationCollection.String194;

        SliderTreeRange.minValue = 0;
        SliderTreeRange.maxValue = 2000;
        SliderTreeRange.value = GameSettings.TreeRange;
        TextTreeRange.text = LocalizationManager.Instance.LocalizationCollection.String216 + " " + GameSettings.TreeRange + LocalizationManager.Instance.LocalizationCollection.String194;

		// Joystick speed runs from -4 to 4; the sign is shown as a direction and the magnitude as
		// a multiplier. The header is chosen by language code rather than by localization type,
		// unlike the other labels.
		SliderSpeedJoyRange.minValue =-4.0f;
		SliderSpeedJoyRange.maxValue = 4.0f;
		SliderSpeedJoyRange.value = GameSettings.SpeedJoy;
	    // The label shows the speed as the other sliders' labels do.
	    SliderSpeedJoyChange();
	}

	public void SliderQualityChange()
	{
		// The float value is truncated to a level index; passing true lets expensive changes such
		// as anti-aliasing apply at once, and the label then reads back the level actually set.
		QualitySettings.SetQualityLevel((int)SliderQuality.value,true);
		TextQuality.text = LocalizationManager.Instance.LocalizationCollection.String177 + " " + QualitySettings.names[QualitySettings.GetQualityLevel()].ToLower();
	}

    public void SliderGrassChange()
    {
        // The cast drops the fraction, so 123.7 is stored as 123.
        GameSettings.GrassRange = (int)SliderGrassRange.value;
        TextGrassRange.text = LocalizationManager.Instance.LocalizationCollection.String215 + " " + GameSettings.GrassRange + LocalizationManager.Instance.LocalizationCollection.String194;
    }

    public void SliderTreeChange()
    {
        // Same truncation as the grass range; this slider runs from 0 to 2000.
        GameSettings.TreeRange = (int)SliderTreeRange.value;
        TextTreeRange.text = LocalizationManager.Instance.LocalizationCollection.String216 + " " + GameSettings.TreeRange + LocalizationManager.Instance.LocalizationCollection.String194;
    }

	public void SliderSpeedJoyChange()
	{
		// Values within 0.25 of zero snap to 0, a dead zone around the middle: -0.2 becomes 0,
		// while 0.3 stays.
		if (Mathf.Abs(SliderSpeedJoyRange.value) < 0.25f)
		{
			SliderSpeedJoyRange.value = 0;
		}
		GameSettings.SpeedJoy = SliderSpeedJoyRange.value;
	    // Examples: -2.5 shows as ( -x2.5), 3 as ( x3.0) and 0 as ( x1), since zero is written as
	    // 1; the decimal separator follows the current culture.
	    TextSpeedJoy.text = (LocalizationManager.Instance.LanguageCode == "Ru" ? "Скорость джойстика вращения" : "Joystick speed") + " ( " +
	                        (GameSettings.SpeedJoy < 0 ? "-" : "") + "x" + 
                            (GameSettings.SpeedJoy.Equals(0.0f) ?1.ToString():Mathf.Abs(GameSettings.SpeedJoy).ToString("0.0")) + ")";
	}

	public void ToggleSkopeCheck()
	{
		GameSettings.IsEnableScopeDisplay = ToggleSkope.isOn;
	}

	public void SetResolution()
	{
		// Switches to a fixed 800 by 480 full-screen resolution whatever the device is.
		Screen.SetResolution(800, 480, true);
	}

	public void ToggleInstansingCheck()
	{
		// Levels read this flag in Start to decide whether terrain trees and foliage are drawn.
		GameSettings.IsDrawInstansing = ToggleInstansing.isOn;
	}

	public void ToggleWeaponEquipmentCheck()
	{
		GameSettings.IsEnableAutoZeroVertical = ToggleWeaponEquipment.isOn;
	}

	public void ToggleTracerBulletsCheck()
	{
		GameSettings.IsUseTracerBullets = ToggleTracerBullets.isOn;
	}

	public void ToggleTargetDirectionCheck()
	{
		GameSettings.IsUseTargetDirectionsCompas = ToggleTargetDirection.isOn;
	}

	public void ToggleMoveTouchTypeCheck()
	{
		GameSettings.IsUseMoveTouchTypeAbsolute = ToggleMoveTouchType.isOn;
	}

	public void ToggleRotateTouchTypeCheck()
	{
		GameSettings.IsUseRotateTouchTypeAbsolute = ToggleRotateTouchType.isOn;
	}

	public void ToggleShadowCheck()
	{
		GameSettings.IsShadow = ToggleShadow.isOn;
	}

	public void ToggleNatureCheck()
	{
		GameSettings.IsRealNature = ToggleRealAtmosphere.isOn;
	}

	public void ToggleFlyBulletCheck()
	{
		GameSettings.IsShowFlyBullet = ToggleFlyBullet.isOn;
	}

	void OnDestroy()
	{
		// Saving here stores whatever the handlers set while the screen was open.
		var prefs = new GameSettingsPrefs();
		prefs.Save();
	}


	// Update is called once per frame
	void Update () {
		
	}
}
