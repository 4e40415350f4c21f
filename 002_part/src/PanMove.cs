/*
 * Turns a UI panel into a draggable card for a weapon: a rifle, or a sight or meteo item when
 * IsAmmo is set. Pressing the pointer tints a rifle slot's Image with PrepareMaterial, and
 * releasing it restores LastMaterial. Dragging moves the panel with the pointer. On release,
 * EndDrag checks whether the panel lies in a box around FixedLocalPosition or FixedLocalPosition2.
 * If it does, it writes the weapon's type into WeaponState and reloads the matching CurrentRifle
 * and the AmmoPanel. The panel then returns to its start position and ammunition prefs are saved.
 * Start must run first, since it caches the transform and home position.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class PanMove : MonoBehaviour
{
    public float Speed = 10f;

    public bool IsAmmo
    {
        get
        {
            return _isAmmo;
        }
        set
        {
            _isAmmo = value;
        }
    }

	public CurrentRifle CurrentRifleScript2
	{
		get
		{
			return _currentRifleScript2;
		}
		set
		{
			_currentRifleScript2 = value;
		}
	}

	public CurrentRifle CurrentRifleScript
	{
		get
		{
			return _currentRifleState;
		}
		set
		{
			_currentRifleState = value;
		}
	}

	public Weapon CurrentWeapon {
		get;
		set;
	}

    public AmmoPanel AmmoPanel
    {
        get
        {
            return _ammopanel;
        }
        set
        {
            _ammopanel = value;
        }
    }

    // Initialization
    private void Start()
    {
        CachedTransform = GetComponent<RectTransform>();
		// The home position is captured once here, and EndDrag moves the panel back to it after
		// every drag.
		_panelPosition = CachedTransform.anchoredPosition;
		setDefaults();
    }

    public RectTransform CachedTransform {
        get;
		set;
    }

    private void Update()
    {
    }

    /// <summary>
    /// The comparison is strict: 1.0 and 1.019 match with the default 0.02, while 1.0 and 1.02 do
    /// not.
    /// </summary>
    private bool IsApproximately(float a, float b, float tolerance = 0.02f)
    {
		return Mathf.Abs(a - b) < tolerance;
    }

	private bool IsValid()
    {
        // The box is ±70 across for ammo items and ±160 for rifles, and ±70 vertically, with
        // exclusive bounds. For example, with FixedLocalPosition at (300, 0), a rifle dropped at x
        // = 459 counts and one at x = 460 does not.
        var width = IsAmmo ? 70f : 160f;
		if (CachedTransform.anchoredPosition.x > FixedLocalPosition.x - width && CachedTransform.anchoredPosition.x < FixedLocalPosition.x + width && CachedTransform.anchoredPosition.y > FixedLocalPosition.y - 70f && CachedTransform.anchoredPosition.y < FixedLocalPosition.y + 70f) {
			return true;
		}
		return false;
    }

	private bool IsValid2()
	{
		// Uses a fixed ±70 box around the second slot, whatever IsAmmo is.
		if (CachedTransform.anchoredPosition.x > FixedLocalPosition2.x - 70f && CachedTransform.anchoredPosition.x < FixedLocalPosition2.x + 70f && CachedTransform.anchoredPosition.y > FixedLocalPosition2.y - 70f && CachedTransform.anchoredPosition.y < FixedLocalPosition2.y + 70f) {
			return true;
		}
		return false;
	}

    /// <summary>
    /// Backed by one static list, so every PanMove shares it, and ClearCounterPosition empties it
    /// for all of them.
    /// </summary>
    public static List<int> CounterPosition
    {
        get
        {
            return _counterPosition;
        }
    }

	public Vector2 FixedLocalPosition2 {
		get {
			return _fixedLocalPosition2;
		}
		set {
			_fixedLocalPosition2 = value;
		}
	}

	public Vector2 FixedLocalPosition {
		get {
			return _fixedLocalPosition;
		}
		set {
			_fixedLocalPosition = value;
		}
	}

    public static void ClearCounterPosition()
    {
        CounterPosition.Clear();
    }

    private void setDefaults()
    {
    }

    Color _color;
	[SerializeField]
    Vector2 _fixedLocalPosition;

    [SerializeField]
    AmmoPanel _ammopanel;

	Vector2 _panelPosition;

	[SerializeField]
	bool _isAmmo;

	static readonly List<int> _counterPosition = new List<int>();
	[SerializeField]
	Vector2 _fixedLocalPosition2;

	[SerializeField]
	CurrentRifle _currentRifleScript2;

	[SerializeField]
	CurrentRifle _currentRifleState;

    public Color PrepareMaterial {
        get {
            return _prepareMaterial;
        }
		set {
			_prepareMaterial = value;
		}
    }

	public Color LastMaterial {
		get {
			return _lastMaterial;
		}
		set {
			_lastMaterial = value;
		}
	}

	[SerializeField]
    Color _prepareMaterial;
	[SerializeField]
	Color _lastMaterial;
	PlayerAmmunitionPrefs _amunitionPrefs;

	public void PointerDown(BaseEventData data)
	{
        if (CurrentWeapon == null) {
			return;
		}
		if (IsAmmo) {
			// A sight item highlights the first slot; any other ammo item highlights the second
			// slot.
			if (CurrentWeapon.Binocularis != BinocularisEnum.None) {
				if (CurrentRifleScript != null) {
					CurrentRifleScript.GetComponent<Image>().color = PrepareMaterial;
				}
			} else if (CurrentRifleScript2 != null) {
                CurrentRifleScript2.GetComponent<Image>().color = PrepareMaterial;
			}
		} else
        {
            if (CurrentRifleScript != null) {
                CurrentRifleScript.GetComponent<Image>().color = PrepareMaterial;
            }
        }
	}

    public void PointerUp(BaseEventData data)
    {
		// Both slots are restored because PointerDown may have tinted either of them.
		if (CurrentRifleScript != null) {
			CurrentRifleScript.GetComponent<Image>().color = LastMaterial;
		}
		if (CurrentRifleScript2 != null) {
			CurrentRifleScript2.GetComponent<Image>().color = LastMaterial;
		}
    }

    public void BeginDrag(BaseEventData data)
    {
        
        if (CurrentWeapon != null)
        {
            var pointerData = data as PointerEventData;
            CachedTransform.anchoredPosition = pointerData.position;
        }
    }

    public void Drag(BaseEventData data)
    {
        var pointerData = data as PointerEventData;
        // Runs even when no weapon is assigned, so the panel still follows the pointer, and
        // EndDrag then only sends it home.
        CachedTransform.position = pointerData.position;
    }

    public void EndDrag(BaseEventData data)
    {
		if (IsAmmo) {
			// The sight check comes first. An item with both a sight and a meteo type that lands
			// in the first box updates the sight only, and the meteo branch is tried only when
			// that check fails.
			if (CurrentWeapon != null && CurrentWeapon.Binocularis != BinocularisEnum.None && IsValid()) {
				WeaponState.CurrentBinocularisType = CurrentWeapon.Binocularis;
				CurrentRifleScript.Reload();
				this.AmmoPanel.Reload();
			} else if (CurrentWeapon != null && CurrentWeapon.Meteo != MeteoEnum.None && IsValid2()) {
				WeaponState.CurrentMeteoType = CurrentWeapon.Meteo;
				CurrentRifleScript2.Reload();
                this.AmmoPanel.Reload();
            }
		} else if (CurrentWeapon != null && IsValid()) {
            WeaponState.CurrentRifleType = CurrentWeapon.Rifle;
			CurrentRifleScript.Reload();
			this.AmmoPanel.Reload();
		}
        // The panel snaps back whether or not the drop reloaded anything.
        CachedTransform.anchoredPosition = _panelPosition;
        // The prefs object is created on the first drop and then reused, and it is saved after
        // every drag end, including unsuccessful ones.
        if (_amunitionPrefs == null) {
			_amunitionPrefs = new PlayerAmmunitionPrefs();
		}
		_amunitionPrefs.Save();
    }
}
