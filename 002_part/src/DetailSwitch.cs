using UnityEngine;

/// <summary>
/// Hides this object at start when instancing is turned off.
/// </summary>
public class DetailSwitch : MonoBehaviour {

	// Use this for initialization
	void Start() 
	{
		if (!GameSettings.IsDrawInstansing)
		{
			gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update() 
	{
	}
}
