/*
 * Drives a review button. Start sets an English caption when the localization is not the Russian
 * one, and Click opens the store page and sets the stored review flag. VoiteCounter keeps a
 * counter and that flag in PlayerPrefs as strings. Its readers return 0 or false when a key is
 * missing, unparsable or not positive.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;

public class VoiteScript :MonoBehaviour
{
    [SerializeField] public Text TextButton;
    VoiteCounter _voiteCounter;
    void Start()
    {
        _voiteCounter = new VoiteCounter();
		if (TextButton != null)
		{
			if (!(LocalizationManager.Instance.LocalizationCollection is RuLocalization))
			{
				TextButton.text = "Leave a review";
			}
		}
    }

    // Update is called once per frame
    void Update()
    {

    }


    public void OnGetProfiles(String Response)
    {
	    SniperWindwosMessage.ShowОк(LocalizationManager.Instance.LocalizationCollection.String25, Response, () => { },
		    obj => Instantiate(obj) );
    }

    public void Click()
    {
        Application.OpenURL("http://play.google.com/store/apps/details?id=com.NorveRix.SniperWar");
        _voiteCounter.Voite(true);
    }


    
}


public class VoiteCounter
{
    /// <summary>
    /// Reads the counter, adds one and stores it back; any exception is swallowed.
    /// </summary>
    public void VoiteCounterIncrement()
    {
        var filename = "VoiteCounter";
        try
        {
            var val = VoiteCounterLoad();
            val += 1;
            PlayerPrefs.SetString(filename, val.ToString());
        }
        catch (Exception)
        {
        }
    }

    public Int32 VoiteCounterLoad()
    {
        const string filename = "VoiteCounter";
        // A missing key, text that does not parse, or a value of 0 or less all read as 0: "abc"
        // and "-3" both give 0.
        if (!PlayerPrefs.HasKey(filename))
            return 0;
        var val = PlayerPrefs.GetString(filename);
        try
        {
            Int32 res = Convert.ToInt32(val);
            if (res > 0)
                return res;
        }
        catch (Exception)
        {
        }
        return 0;
    }

    public void Voite( bool res)
    {
        const string filename = "Voite";
        try
        {
            // True is stored as "1" and false as "0".
            PlayerPrefs.SetString(filename, (res ? 1 : 0).ToString());
        }
        catch (Exception)
        {
        }
    }


    /// <summary>
    /// True only when the stored flag parses to a number above 0.
    /// </summary>
    public bool IsVoite()
    {
        const string filename = "Voite";
        if (!PlayerPrefs.HasKey(filename))
            return false;
        var val =PlayerPrefs.GetString(filename);
        try
        {
            var res = Convert.ToInt32(val);
            if (res > 0)
                return true;
        }
        catch (Exception)
        {
        }
        return false;
    }
}
