/*
 * Forwards a UI button click to ChangeDeviceState on the RotateFanScript, which must be assigned
 * before Click runs.
 */
using UnityEngine;

public class ButtonClick : MonoBehaviour
{
	[SerializeField] private RotateFanScript _rotateFanScript;

	public RotateFanScript RotateFanScript
	{
		get
		{
			return _rotateFanScript;
		}
		set
		{
			_rotateFanScript = value;
		}
	}

	// Use this for initialization
	void Start() 
	{
	}
	
	void LateUpdate() 
	{
	}

	public void Click()
	{
		_rotateFanScript.ChangeDeviceState();
	}
}
