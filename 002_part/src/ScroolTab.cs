/*
 * Implements a scroll button that turns grey when clicked. After a 0.1 s delay it restores its
 * original color and scrolls the AmmoPanel up or down according to Direction. Click only arms the
 * timer, and Update counts it down and performs the scroll.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScroolTab : MonoBehaviour
{
	private float _delay;

	[SerializeField]
	private ClickDirection _direction;

	[SerializeField]
	private AmmoPanel _panel;

	public Weapon CurrentWeapon {
		get;
		set;
	}

	Color _color;
	public ClickDirection Direction {
		get {
			return _direction;
		}
		set {
			_direction = value;
		}
	}

	public AmmoPanel Panel {
		get {
			return _panel;
		}
		set {
			_panel = value;
		}
	}

	private void Start()
	{
		var btn = GetComponent<Image>();
		_color = btn.color;
	}

	// Update is called once per frame
	private void Update()
	{
		if (_delay > 0f)
		{
			_delay -= Time.deltaTime;
			if (_delay <= 0f)
			{
				GetComponent<Image>().color = _color;
				switch (_direction)
				{
				case ClickDirection.Up:
					Panel.UP();
					break;
				case ClickDirection.Down:
					Panel.Down();
					break;
				}
			}
		}
	}

	public void Click()
	{
		GetComponent<Image>().color = Color.grey;
		// Clicking again before the delay ends restarts the wait, so a quick burst of clicks gives
		// only one scroll.
		_delay = 0.1f;
	}

	public enum ClickDirection
	{
		Up,
		Down
	}
}
