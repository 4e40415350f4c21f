/*
 * Stores a GlobalResult's whole-game statistics in PlayerPrefs as one semicolon-separated string
 * of eleven integers and rebuilds the object from that string on load. Save and Load pick the same
 * key from GameSettings.IsArcade, so arcade and normal play keep separate totals.
 */
using System;
using UnityEngine;

/// <summary>
/// Сттистика за всю игру целиком
/// </summary>
public class PlayerPrefsGlobalResult
{
    public void Save(GlobalResult res)
    {
        var key = GameSettings.IsArcade ? "ArcadeGlobalResult" : "GlobalResult";

        // Field order here is the index order Load parses by. GameTime is split into days, hours,
        // minutes and seconds, so milliseconds are dropped: 1 day 2 h 3 min 4.5 s is stored as
        // "1;2;3;4".
        var val = res.Experience + ";"
                  + res.AllBattles + ";"
                  + res.WonBattles + ";"
                  + res.TargetsDestroed + ";"
                  + res.AllShots + ";"
                  + res.HeadShots + ";"
                  + res.GameTime.Days + ";"
                  + res.GameTime.Hours + ";"
                  + res.GameTime.Minutes + ";"
                  + res.GameTime.Seconds + ";"
                  + res.HumanTargetsDestroed;

        // If SetString throws, the exception is ignored and Save returns normally.
        try
        {
            PlayerPrefs.SetString(key, val);
        }
        catch (Exception)
        {
            
        }
    }

    public GlobalResult Load()
    {
        var key = GameSettings.IsArcade ? "ArcadeGlobalResult" : "GlobalResult";

        // When nothing has been saved for this mode, Load returns a result with every field at its
        // default.
        if (!PlayerPrefs.HasKey(key))
        {
            return new GlobalResult();
        }

        var val = PlayerPrefs.GetString(key);
        var result = new GlobalResult();

        // A parse error stops at the failing field. Fields parsed before it keep their values, and
        // the rest stay at their defaults.
        try
        {
            string[] spl = val.Split(';');
            result.Experience = Convert.ToInt32(spl[0]);
            result.AllBattles = Convert.ToInt32(spl[1]);
            result.WonBattles = Convert.ToInt32(spl[2]);
            result.TargetsDestroed = Convert.ToInt32(spl[3]);
            result.AllShots = Convert.ToInt32(spl[4]);
            result.HeadShots = Convert.ToInt32(spl[5]);
            result.GameTime = new TimeSpan(Convert.ToInt32(spl[6]),
                Convert.ToInt32(spl[7]),
                Convert.ToInt32(spl[8]),
                Convert.ToInt32(spl[9]));
            // A string with only ten fields leaves HumanTargetsDestroed at its default.
            if (spl.Length > 10)
            {
                result.HumanTargetsDestroed = Convert.ToInt32(spl[10]);
            }
        }
        catch (Exception)
        {
        }

        return result;
    }
}
