/*
 * Keeps one integer per named level in a dictionary and stores the seventeen values as a
 * semicolon-separated string. Arcade and normal play use separate PlayerPrefs keys, chosen by
 * GameSettings.IsArcade at the time of each call. Callers change values through Levels, which
 * hands out the live dictionary, and then call Save. Load overwrites entries by position. The name
 * of the last level played is stored on its own under "LevelLastHappend", and only outside arcade
 * mode.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LevelsPrefs
{
	/// <summary>
	/// Save reads every level name with the indexer, which throws KeyNotFoundException for any name
	/// the constructor did not add.
	/// </summary>
	private readonly Dictionary<string, int> _levels;

	public Dictionary<string, int> Levels
	{
		get
		{
			return _levels;
		}
	}

    public LevelsPrefs()
	{
		Dictionary<string, int> levels = new Dictionary<string, int>();
        // Every entry starts at 0, which is what Save writes when no string has been stored yet.
        levels.Add("LevelHillDefense", 0);
        levels.Add("Ruin1", 0);
        levels.Add("Ruin2", 0);
        levels.Add("Ruin4", 0);
        levels.Add("LevelKramatorskMobile", 0);
        levels.Add("LevelMoninoMobile", 0);
        levels.Add("LevelSlavianskMobile", 0);
        levels.Add("Ruin3", 0);
        levels.Add("LevelAttack", 0);
        levels.Add("LevelOkop1", 0);
        levels.Add("LevelOkop2", 0);
        levels.Add("LevelRock", 0);
        levels.Add("LevelKanion", 0);
        levels.Add("LevelRockFar", 0);
        levels.Add("LevelForest", 0);
        levels.Add("LevelRiverIsland", 0);
        levels.Add("LevelRockLake", 0);
        _levels = levels;
	}

    public void SaveLastHappend(string levelName)
    {
        // Nothing is stored in arcade mode. Null or empty names are ignored, so an earlier saved
        // name is kept.
        if (GameSettings.IsArcade)
			return;
        if (string.IsNullOrEmpty(levelName))
			return;
		try
		{
			PlayerPrefs.SetString("LevelLastHappend", levelName);
		}
		catch (Exception)
		{
		}
    }

    public string LoadLastHappend()
    {
        // Returns an empty string in arcade mode or when no name was ever saved.
        if (GameSettings.IsArcade)
			return "";
        if (!PlayerPrefs.HasKey("LevelLastHappend"))
			return "";
        return PlayerPrefs.GetString("LevelLastHappend");
    }

	public void Save()
	{
		// This concatenation runs outside the try, so a missing key throws to the caller. The
		// trailing separator makes Split yield 18 fields with the last one empty, and Load reads
		// only indexes 0 to 16. Positions must match Load; for example, Ruin3 is index 7.
		string strData = _levels["LevelHillDefense"] + ";" + _levels["Ruin1"] + ";" + _levels["Ruin2"] + ";" + _levels["Ruin4"] + ";" +
			_levels["LevelKramatorskMobile"] + ";" + _levels["LevelMoninoMobile"] + ";" + _levels["LevelSlavianskMobile"] + ";" + _levels["Ruin3"] + ";"
			+ _levels["LevelAttack"] + ";" + _levels["LevelOkop1"] + ";" + _levels["LevelOkop2"] + ";" + _levels["LevelRock"] + ";" + _levels["LevelKanion"] +
			";" + _levels["LevelRockFar"] + ";" + _levels["LevelForest"] + ";" + _levels["LevelRiverIsland"] + ";" + _levels["LevelRockLake"] + ";";
		try
		{
			PlayerPrefs.SetString(GameSettings.IsArcade ? "ArcadeLevelsSettings" : "LevelsSettings", strData);
		}
		catch (Exception)
		{
		}
	}

	public void Load()
	{
        // Save and Load each read IsArcade when called. After a mode switch, Load must run before
        // Save, or the old mode's values are written under the new key.
        string key = GameSettings.IsArcade ? "ArcadeLevelsSettings" : "LevelsSettings";
		if (!PlayerPrefs.HasKey(key))
		{
			// On first run the current values, all 0 unless changed, are written so the key
			// exists.
			Save();
			return;
		}
		string data = PlayerPrefs.GetString(key);
		try
		{
			string[] values = data?.Split(new char[] { ';' });
		    // A stored empty string splits into one empty field. Convert.ToInt32 throws on it and
		    // the catch leaves every level unchanged. A shorter string sets only its leading
		    // levels, and a bad field stops the rest.
		    if (values?.Length != 0)
		    {
		        _levels["LevelHillDefense"] = Convert.ToInt32(values[0]);
		        if (values.Length > 1)
                {
                    _levels["Ruin1"] = Convert.ToInt32(values[1]);
                }
                if (values.Length > 2)
                {
                    _levels["Ruin2"] = Convert.ToInt32(values[2]);
                }
                if (values.Length > 3)
                {
                    _levels["Ruin4"] = Convert.ToInt32(values[3]);
                }
                if (values.Length > 4)
                {
                    _levels["LevelKramatorskMobile"] = Convert.ToInt32(values[4]);
                }
                if (values.Length > 5)
                {
                    _levels["LevelMoninoMobile"] = Convert.ToInt32(values[5]);
                }
                if (values.Length > 6)
                {
                    _levels["LevelSlavianskMobile"] = Convert.ToInt32(values[6]);
                }
                if (values.Length > 7)
                {
                    _levels["Ruin3"] = Convert.ToInt32(values[7]);
                }
                if (values.Length > 8)
                {
                    _levels["LevelAttack"] = Convert.ToInt32(values[8]);
                }
                if (values.Length > 9)
                {
                    _levels["LevelOkop1"] = Convert.ToInt32(values[9]);
                }
                if (values.Length > 10)
                {
                    _levels["LevelOkop2"] = Convert.ToInt32(values[10]);
                }
                if (values.Length > 11)
                {
                    _levels["LevelRock"] = Convert.ToInt32(values[11]);
                }
                if (values.Length > 12)
                {
                    _levels["LevelKanion"] = Convert.ToInt32(values[12]);
                }
                if (values.Length > 13)
                {
                    _levels["LevelRockFar"] = Convert.ToInt32(values[13]);
                }
                if (values.Length > 14)
                {
                    _levels["LevelForest"] = Convert.ToInt32(values[14]);
                }
                if (values.Length > 15)
                {
                    _levels["LevelRiverIsland"] = Convert.ToInt32(values[15]);
                }
                if (values.Length > 16)
                {
                    _levels["LevelRockLake"] = Convert.ToInt32(values[16]);
                }
            }
		}
		catch (Exception)
		{
		}
	}
}
