/*
 * Toggles a panel that describes the reticle of the rifle in WeaponState.CurrentRifleType. OnClick
 * flips _isShow. When opening, it loads a sprite from a Resources path stored in the localization
 * strings and sets a matching title, both chosen by rifle type. The reticle image and title are
 * hidden whenever no sprite is present. The info panel's visibility follows _isShow, and clicks do
 * nothing while no rifle is selected.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScopeInfo : MonoBehaviour
{
	[SerializeField]
	private Image _imageInfo;

	private bool _isShow;

	[SerializeField]
	private Image _imageReticle;

	[SerializeField]
	private Text _text;

	public Image ImageInfo {
		get {
			return _imageInfo;
		}
		set {
			_imageInfo = value;
		}
	}

	public Image ImageReticle {
		get {
			return _imageReticle;
		}
		set {
			_imageReticle = value;
		}
	}

    public Text Text
    {
        get
        {
            return _text;
        }
        set
        {
            _text = value;
        }
    }


    // Use this for initialization
    private void Start()
	{
	}

	public void OnClick()
	{
		// With no rifle selected, _isShow stays unchanged, so the panel keeps its current state.
		if (WeaponState.CurrentRifleType == RiflesEnum.None)
			return;
		_isShow = !_isShow;
		if (_isShow) {
			// The sprite and title are refreshed only when opening. On closing, the sprite loaded
			// earlier remains, and the active states below follow it.
			ImageReticle.sprite = GetInfo();
			Text.text = GetHedaer();
		}
        // The sprite is null when GetInfo has no case for the rifle or Resources.Load finds
        // nothing at the path.
        if(ImageReticle.sprite == null)
        {
            ImageReticle.gameObject.SetActive(false);
            Text.gameObject.SetActive(false);
        }
        else
        {
            ImageReticle.gameObject.SetActive(true);
            Text.gameObject.SetActive(true);
        }
		ImageInfo.gameObject.SetActive(_isShow);
	}

	Sprite GetInfo()
	{
		// The localization strings serve as Resources paths, so the picture loaded depends on the
		// active localization collection. Rifles without a case give null, which hides the reticle
		// and title in OnClick.
		switch (WeaponState.CurrentRifleType) {
		case RiflesEnum.SVD:
		case RiflesEnum.SVU:
			return Resources.Load<Sprite>(LocalizationManager.Instance.LocalizationCollection.String79);
		case RiflesEnum.SV98:
		case RiflesEnum.SV98338:
			return Resources.Load<Sprite>(LocalizationManager.Instance.LocalizationCollection.String80);
		case RiflesEnum.M110SASS:
        case RiflesEnum.ORSIS300:
        case RiflesEnum.AWM:
        case RiflesEnum.M40A5:
        case RiflesEnum.ORSIS308:
        case RiflesEnum.ORSIS338:
            return Resources.Load<Sprite>(LocalizationManager.Instance.LocalizationCollection.String230);
        case RiflesEnum.VSS:
        case RiflesEnum.VSK94:
			return Resources.Load<Sprite>(LocalizationManager.Instance.LocalizationCollection.String82);
		case RiflesEnum.VSSK:
			return Resources.Load<Sprite>(LocalizationManager.Instance.LocalizationCollection.String83);
		default:
            return null;
		}
	}

    /// <summary>
    /// Title for the reticle. The groups differ from GetInfo: M110SASS, ORSIS300 and the
    /// ORSIS308/ORSIS338 types share one picture but get separate titles. Unlisted rifles give
    /// an empty string.
    /// </summary>
    string GetHedaer()
    {
        switch (WeaponState.CurrentRifleType)
        {
            case RiflesEnum.SVD:
            case RiflesEnum.SVU:
                return LocalizationManager.Instance.LocalizationCollection.String108;
            case RiflesEnum.SV98:
            case RiflesEnum.SV98338:
                return LocalizationManager.Instance.LocalizationCollection.String112;
            case RiflesEnum.M110SASS:
                return LocalizationManager.Instance.LocalizationCollection.String111;
            case RiflesEnum.AWM:
            case RiflesEnum.M40A5:
                return LocalizationManager.Instance.LocalizationCollection.String110;
            case RiflesEnum.VSS:
            case RiflesEnum.VSK94:
                return LocalizationManager.Instance.LocalizationCollection.String109;
            case RiflesEnum.VSSK:
                return LocalizationManager.Instance.LocalizationCollection.String113;
            case RiflesEnum.ORSIS300:
            case RiflesEnum.ORSIS338:
            case RiflesEnum.ORSIS308:
                return LocalizationManager.Instance.LocalizationCollection.String221;
            default:
                return "";
        }
    }

	// Update is called once per frame
	private void Update()
	{
	}
}
