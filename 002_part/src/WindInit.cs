/*
 * At start, turns the object about its up axis, optionally draws a random wind force, and
 * publishes forward direction times force as the wind vector.
 */
using UnityEngine;

public partial class WindInit : MonoBehaviour {

    [SerializeField]
    int _wind = 0;
    [SerializeField]
    bool _isRandomWindDirection = false;

    [SerializeField]
    bool IsRandomWindForce = true;

    [SerializeField]
    bool _isEnableWind = true;

    public int Wind { get { return _wind; } set { _wind = value; } }
    public bool IsRandomWindDirection { get { return _isRandomWindDirection; } set { _isRandomWindDirection = value; } }

    public bool IsEnableWind { get { return _isEnableWind; } set { _isEnableWind = value; } }

	void Start () {
        // Random.Range(0, 2) returns 0 or 1, so the facing is kept or flipped with equal chance.
        // The random-direction option replaces this with 0 to 359 degrees.
        int randomRotAngle = Random.Range(0, 2) == 1 ? 0 : 180;

        if (_isRandomWindDirection)
        {
            randomRotAngle = Random.Range(0, 360);
        }
        transform.rotation *= Quaternion.AngleAxis(randomRotAngle, Vector3.up);

        if (IsRandomWindForce)
        {
            // The integer Random.Range excludes its maximum, so the force is 0 to 9.
            Wind = Random.Range(0, 10);
        }

        // With zero translation and unit scale this matrix only rotates, so the result is the
        // object's forward. For example, forward (0,0,-1) with force 4 gives (0,0,-4).
        Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero,
            transform.rotation,
            Vector3.one);
        Vector3 result = matrix.MultiplyPoint3x4(Vector3.forward).normalized;
        Vector3 windVector = result * _wind;

        // Without an Environment, only WindVector receives the value.
        if (WeaponState.Environment != null)
        {
            WeaponState.Environment.SpeedWindVector = windVector;
        }

        WindVector = windVector;

        // With zero force, the WindZone's windMain is left as it was.
        if (_wind > 0)
        {
            gameObject.GetComponent<WindZone>().windMain = 1.0f;
        }
	}

	// Update is called once per frame
	void Update () {
	
	}
}
