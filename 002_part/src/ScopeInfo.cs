using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Toggles a panel with the reticle picture and title for the current rifle.
/// </summary>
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
		// With no rifle fitted the click does nothing and the shown state is unchanged.
		if (WeaponState.CurrentRifleType == RiflesEnum.NON)
			return;
		_isShow = !_isShow;
		// The sprite and title are refreshed only when opening, so closing keeps the last ones.
		if (_isShow) {
			ImageReticle.sprite = GetInfo();
			Text.text = GetHedaer();
		}
        // A rifle with no reticle picture hides both the picture and the title, while the info
        // panel itself still opens.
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

	/// <summary>
	/// Loads the reticle sprite; the resource path comes from the localized strings, so it can
	/// differ per language. Unlisted rifles give null.
	/// </summary>
	Sprite GetInfo()
	{
		switch (WeaponState.CurrentRifleType) {
		case RiflesEnum.SVD:
		case RiflesEnum.SVD_Chrome:
			return Resources.Load<Sprite>(LocalizationManager.Instance.LocalizationCollection.String79);
		case RiflesEnum.VSS:
		case RiflesEnum.VSS_Chrome:
			return Resources.Load<Sprite>(LocalizationManager.Instance.LocalizationCollection.String80);
		case RiflesEnum.ML_CAL_14_6:
        case RiflesEnum.ML_CAL_20:
        case RiflesEnum.ML_CAL_50:
        case RiflesEnum.ML_CAL_50_UF8:
        case RiflesEnum.RIFLE_50:
        case RiflesEnum.RIFLE_50_UF8:
            return Resources.Load<Sprite>(LocalizationManager.Instance.LocalizationCollection.String230);
        case RiflesEnum.AS_50:
        case RiflesEnum.AS_50_Chrome:
			return Resources.Load<Sprite>(LocalizationManager.Instance.LocalizationCollection.String82);
		case RiflesEnum.AW:
			return Resources.Load<Sprite>(LocalizationManager.Instance.LocalizationCollection.String83);
		default:
            return null;
		}
	}

    /// <summary>
    /// Title for the reticle. The groups differ from GetInfo: ML_CAL_14_6, ML_CAL_20 and the
    /// RIFLE_50 types share one picture but get separate titles. Unlisted rifles give an empty
    /// string.
    /// </summary>
    string GetHedaer()
    {
        switch (WeaponState.CurrentRifleType)
        {
            case RiflesEnum.SVD:
            case RiflesEnum.SVD_Chrome:
                return LocalizationManager.Instance.LocalizationCollection.String108;
            case RiflesEnum.VSS:
            case RiflesEnum.VSS_Chrome:
                return LocalizationManager.Instance.LocalizationCollection.String112;
            case RiflesEnum.ML_CAL_14_6:
                return LocalizationManager.Instance.LocalizationCollection.String111;
            case RiflesEnum.ML_CAL_50:
            case RiflesEnum.ML_CAL_50_UF8:
                return LocalizationManager.Instance.LocalizationCollection.String110;
            case RiflesEnum.AS_50:
            case RiflesEnum.AS_50_Chrome:
                return LocalizationManager.Instance.LocalizationCollection.String109;
            case RiflesEnum.AW:
                return LocalizationManager.Instance.LocalizationCollection.String113;
            case RiflesEnum.ML_CAL_20:
            case RiflesEnum.RIFLE_50_UF8:
            case RiflesEnum.RIFLE_50:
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
