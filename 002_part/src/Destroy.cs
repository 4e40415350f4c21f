using UnityEngine;


public class Destroy : MonoBehaviour
{
    [SerializeField]
    private float _timeDestroy;

    public float TimeDestroy { get => _timeDestroy; set => _timeDestroy = value; }

    // Start is called before the first frame update
    void Start()
    {
        // The delay is read only here, so changing TimeDestroy after Start has no effect.
        Destroy(gameObject, TimeDestroy);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
