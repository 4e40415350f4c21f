using UnityEngine;

public class ClicCartridges : MonoBehaviour
{
    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    /// <summary>
    /// Loads the scene named "Purchase" through SceneHelper.
    /// </summary>
    public void Click()
    {
        SceneHelper.LoadLevel("Purchase");
    }
}
