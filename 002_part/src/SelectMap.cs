/*
 * Drives one map card on a selection screen. Start fills the card's header and info by LevelType
 * and adds a star when the level has a positive LevelPrefs value. It hides the card unless every
 * level in LevelDepend is completed or WeaponState.HappyDevice is set, and it shows or hides the
 * ImageTime marker. Click toggles this card's selection and records the chosen scene in the static
 * LoadedScene. Through UpdateOthewrButton it enables or disables the shared MainButton and
 * deselects every other card in the static AllMaps.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SelectMap : MonoBehaviour
{
	/// <summary>
	/// Filled on the first UpdateOthewrButton call and never refreshed afterwards. Cards destroyed
	/// later are skipped by the null check in the loop, because destroyed Unity objects compare
	/// equal to null.
	/// </summary>
	public static SelectMap[] AllMaps;
	/// <summary>
	/// Scene of the selected card, or empty when none is selected; only Click writes it.
	/// </summary>
	public static string LoadedScene = "";

	[SerializeField] private string _sceneName;

	[SerializeField] private GameObject _descriptionObject;

	[SerializeField] private GameObject _headerObject;

	/// <summary>
	/// Toggled by Click and cleared by another card's UpdateOthewrButton.
	/// </summary>
	public bool IsEnabledMap;
	[SerializeField] private BattleMapSettings _battleMapSettings;

	[SerializeField] private LevelType _levelType;

	[SerializeField] private Text _infoText;

	/// <summary>
	/// Each listed scene needs a value above zero in LevelPrefs.Levels before this card is shown.
	/// </summary>
	[SerializeField] private List<string> _levelDepend = new List<string>();

	/// <summary>
	/// This and the next two fields are resolved on the first UpdateOthewrButton call.
	/// </summary>
	private ButtonScript _buttonScript;

	private Button _buttonTap;

	private Image _unavailableSprite;

	public LevelType LevelType
	{
		get { return _levelType; }
		set { _levelType = value; }
	}

	public string SceneName
	{
		get
		{
			return _sceneName;
		}
		set
		{
			_sceneName = value;
		}
	}

	public GameObject DescriptionObject
	{
		get
		{
			return _descriptionObject;
		}
		set
		{
			_descriptionObject = value;
		}
	}

	public GameObject HeaderObject
	{
		get
		{
			return _headerObject;
		}
		set
		{
			_headerObject = value;
		}
	}

	public BattleMapSettings BattleMapSettings
	{
		get
		{
			return _battleMapSettings;
		}
		set
		{
			_battleMapSettings = value;
		}
	}

	public List<string> LevelDepend
	{
		get { return _levelDepend; }
		set { _levelDepend = value; }
	}

	public Text InfoText
	{
		get
		{
			return _infoText;
		}
		set
		{
			_infoText = value;
		}
	}

	// Use this for initialization
	void Start()
	{
		// The header is the first Text found depth-first under the parent, including the parent
		// itself.
		Text readText = transform.parent.GetComponentInChildren<Text>();
		readText.text = GetHeader();
		InfoText.text = GetInfo();
		if (_battleMapSettings != null && _battleMapSettings.LevelPrefs != null)
		{
			int value;
			// A missing key leaves value at 0, so a level with no entry gets no star.
			_battleMapSettings.LevelPrefs.Levels.TryGetValue(SceneName, out value);
			if (value > 0)
			{
				readText.text += "★";
			}

			// With no dependencies, or when HappyDevice is true, the card unlocks without checking
			// LevelPrefs.
			bool isAllDepended = LevelDepend.Count == 0 || WeaponState.HappyDevice;
			if (!isAllDepended)
			{
				int count = 0;
				for (int i = 0; i < LevelDepend.Count; i++)
				{
					string dependLevel = LevelDepend[i];
					int depValue;
					if (_battleMapSettings.LevelPrefs.Levels.TryGetValue(dependLevel, out depValue))
					{
						if (depValue > 0)
						{
							count++;
						}
					}
				}

				// Example: for dependencies A and B, with A=1 and B absent, count is 1 of 2, so
				// the card stays locked.
				isAllDepended = count == LevelDepend.Count;
			}

			if (isAllDepended)
			{
				// An unlocked card removes the DustStormMobile overlay if the parent has one.
				Transform parenter = transform.parent.Find("DustStormMobile");
				if (parenter != null)
				{
					parenter.gameObject.SetActive(false);
				}
			}
			else
			{
				// A locked card hides the parent's background image, this object and the header
				// text; the parent object itself stays active, and the rest of Start still runs.
				Image image = transform.parent.GetComponent<Image>();
				if (image != null)
				{
					image.enabled = false;
				}

				transform.gameObject.SetActive(false);
				if (readText != null)
				{
					readText.enabled = false;
				}
			}

			// Outside arcade mode, the card matching LastLevelHappend keeps ImageTime and has its
			// Button disabled, while every other card hides ImageTime. In arcade mode every card
			// hides it.
			if (!GameSettings.IsArcade)
			{
				if (SceneName == _battleMapSettings.LastLevelHappend)
				{
					Transform button = transform.parent.Find("Button");
					if (button != null)
					{
						Button btn = button.GetComponent<Button>();
						if (btn != null)
						{
							btn.enabled = false;
							return;
						}
					}
				}
				else
				{
					// The parent must have an ImageTime child, or this line throws.
					transform.parent.Find("ImageTime").gameObject.SetActive(false);
				}
			}
			else
			{
				transform.parent.Find("ImageTime").gameObject.SetActive(false);
			}
		}
	}

	// Update is called once per frame
	void Update() 
	{
	}

	public void Click()
	{
		// A second click on the same card deselects it and clears LoadedScene.
		IsEnabledMap = !IsEnabledMap;
		EnableDisableDescription(IsEnabledMap);
		// This must come after the toggle, because UpdateOthewrButton reads IsEnabledMap to decide
		// the main button's state.
		UpdateOthewrButton();

		if (IsEnabledMap)
		{
			LoadedScene = SceneName;
		}
		else
		{
			LoadedScene = "";
		}
	}

	/// <summary>
	/// Enables the main button only while this map is selected and a rifle is chosen (not
	/// None), then clears every other card.
	/// </summary>
	public void UpdateOthewrButton()
	{
		if (AllMaps == null)
		{
			AllMaps = FindObjectsOfType<SelectMap>();
		}

		if (_buttonScript == null)
		{
			// GameObject.Find only finds active objects, so an active MainButton with a
			// ButtonScript must exist. The two lookups below run only on this first resolution.
			_buttonScript = GameObject.Find("MainButton").GetComponent<ButtonScript>();
			if (_buttonTap == null)
			{
				_buttonTap = _buttonScript.GetComponent<Button>();
			}

			if (_unavailableSprite == null)
			{
				Image[] images = _buttonScript.GetComponentsInChildren<Image>();
				for (int i = 0; i < images.Length; i++)
				{
					// The overlay is the first child Image named Unavailable; if there is none,
					// _unavailableSprite stays null and the lines below throw.
					if (images[i].name == "Unavailable")
					{
						_unavailableSprite = images[i];
						break;
					}
				}
			}
		}

		// A chosen rifle is also required: with a map selected but CurrentRifleType set to None,
		// the button stays disabled and Unavailable stays visible.
		if (IsEnabledMap && WeaponState.CurrentRifleType != RiflesEnum.None)
		{
			_buttonTap.enabled = true;
			_unavailableSprite.enabled = false;
		}
		else
		{
			_buttonTap.enabled = false;
			_unavailableSprite.enabled = true;
		}

		// Other cards are reset directly without running their own UpdateOthewrButton, so
		// LoadedScene keeps the value set by this card's Click.
		for (int i = 0; i < AllMaps.Length; i++)
		{
			SelectMap map = AllMaps[i];
			if (map != null && map != this)
			{
				map.IsEnabledMap = false;
				map.EnableDisableDescription(false);
			}
		}
	}

	/// <summary>
	/// Shows the description and hides the header together, or the reverse; either object may be
	/// left unassigned.
	/// </summary>
	public void EnableDisableDescription(bool enable)
	{
		if (DescriptionObject != null)
		{
			DescriptionObject.SetActive(enable);
		}

		if (HeaderObject != null)
		{
			HeaderObject.SetActive(!enable);
		}
	}

	/// <summary>
	/// Returns the localized title for LevelType, or an empty string for any type not listed.
	/// </summary>
	public string GetHeader()
	{
		switch (LevelType)
		{
			case LevelType.LevelOkop1:
				return LocalizationManager.Instance.LocalizationCollection.String114;
			case LevelType.LevelOkop2:
				return LocalizationManager.Instance.LocalizationCollection.String115;
			case LevelType.LevelRock:
				return LocalizationManager.Instance.LocalizationCollection.String116;
			case LevelType.LevelRockFar:
				return LocalizationManager.Instance.LocalizationCollection.String117;
			case LevelType.Tir:
				return LocalizationManager.Instance.LocalizationCollection.String118;
			case LevelType.Training1:
				return LocalizationManager.Instance.LocalizationCollection.String183;
			case LevelType.Ruin1:
				return LocalizationManager.Instance.LocalizationCollection.String119;
			case LevelType.Ruin2:
				return LocalizationManager.Instance.LocalizationCollection.String120;
			case LevelType.Ruin3:
				return LocalizationManager.Instance.LocalizationCollection.String121;
			case LevelType.Ruin4:
				return LocalizationManager.Instance.LocalizationCollection.String122;
			case LevelType.LevelKramatorsk:
				return LocalizationManager.Instance.LocalizationCollection.String123;
			case LevelType.LevelMonino:
				return LocalizationManager.Instance.LocalizationCollection.String124;
			case LevelType.LevelSlaviansk:
				return LocalizationManager.Instance.LocalizationCollection.String125;
			case LevelType.LevelKanion:
				return LocalizationManager.Instance.LocalizationCollection.String126;
			case LevelType.LevelAttack:
				return LocalizationManager.Instance.LocalizationCollection.String127;
			case LevelType.LevelHillDefense:
				return LocalizationManager.Instance.LocalizationCollection.String128;
			case LevelType.LevelForest:
				return LocalizationManager.Instance.LocalizationCollection.String197;
			case LevelType.LevelRiver:
				return LocalizationManager.Instance.LocalizationCollection.String205;
			case LevelType.LevelLake:
				return LocalizationManager.Instance.LocalizationCollection.String207;
			default:
				return "";
		}
	}

	/// <summary>
	/// Uses the same mapping for info text. The indices do not always follow LevelType order:
	/// Kramatorsk uses 140 and Slaviansk 138.
	/// </summary>
	public string GetInfo()
	{
		switch (LevelType)
		{
			case LevelType.LevelOkop1:
				return LocalizationManager.Instance.LocalizationCollection.String130;
			case LevelType.LevelOkop2:
				return LocalizationManager.Instance.LocalizationCollection.String131;
			case LevelType.LevelRock:
				return LocalizationManager.Instance.LocalizationCollection.String132;
			case LevelType.LevelRockFar:
				return LocalizationManager.Instance.LocalizationCollection.String133;
			case LevelType.Tir:
				return LocalizationManager.Instance.LocalizationCollection.String129;
			case LevelType.Training1:
				return LocalizationManager.Instance.LocalizationCollection.String184;
			case LevelType.Ruin1:
				return LocalizationManager.Instance.LocalizationCollection.String134;
			case LevelType.Ruin2:
				return LocalizationManager.Instance.LocalizationCollection.String135;
			case LevelType.Ruin3:
				return LocalizationManager.Instance.LocalizationCollection.String136;
			case LevelType.Ruin4:
				return LocalizationManager.Instance.LocalizationCollection.String137;
			case LevelType.LevelKramatorsk:
				return LocalizationManager.Instance.LocalizationCollection.String140;
			case LevelType.LevelMonino:
				return LocalizationManager.Instance.LocalizationCollection.String139;
			case LevelType.LevelSlaviansk:
				return LocalizationManager.Instance.LocalizationCollection.String138;
			case LevelType.LevelKanion:
				return LocalizationManager.Instance.LocalizationCollection.String141;
			case LevelType.LevelAttack:
				return LocalizationManager.Instance.LocalizationCollection.String142;
			case LevelType.LevelHillDefense:
				return LocalizationManager.Instance.LocalizationCollection.String143;
			case LevelType.LevelForest:
				return LocalizationManager.Instance.LocalizationCollection.String198;
			case LevelType.LevelRiver:
				return LocalizationManager.Instance.LocalizationCollection.String206;
			case LevelType.LevelLake:
				return LocalizationManager.Instance.LocalizationCollection.String208;
			default:
				return "";
		}
	}
}
