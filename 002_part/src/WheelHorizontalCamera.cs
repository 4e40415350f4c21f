/*
 * Only caches its Camera at start; SizeChanged and Update are empty.
 */
using UnityEngine;

public class WheelHorizontalCamera : MonoBehaviour {


    private Camera _camera;

	public void SizeChanged()
	{
	}

    private void Start()
    {
        _camera = GetComponent<Camera>();
        SizeChanged();
    }

    private void Update()
    {
    }
}
