/*
 * Shows an English button caption when the active localization is not the Russian one, and opens
 * the privacy policy page in a browser on click.
 */
using UnityEngine;
using UnityEngine.UI;

public class Privacy:MonoBehaviour  {
    [SerializeField]
    public Text TextButton;

    void Start () {

        if (TextButton!=null)
        {
            if (!(LocalizationManager.Instance.LocalizationCollection is RuLocalization))
            {
                TextButton.text = "Privacy policy";
            }
        }
    }

    void Update () {
	
	}

    public void Click()
    {
        Application.OpenURL("http://game-info.example/info/privacy.html");
    }
}
