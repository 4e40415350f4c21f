using UnityEngine;

/// <summary>
/// Holds a target's point value, set in the Inspector.
/// </summary>
public class Points : MonoBehaviour {

	[SerializeField]
	private int _points;

	public int Point
	{
		get{ return _points;}
		set { _points = value;}
	}
		
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
