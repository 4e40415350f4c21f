using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tracks a progress int per level name. Arcade and normal play are stored under separate keys.
/// </summary>
public class LevelsPrefs
{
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
		// The order of these names must match the field order in Save and the indexes in Load.
		Dictionary<string, int> dictionary = new Dictionary<string, int>();
        dictionary.Add("LevelHillDefense", 0);
        dictionary.Add("Ruin1", 0);
        dictionary.Add("Ruin2", 0);
        dictionary.Add("Ruin4", 0);
        dictionary.Add("LevelKramatorskMobile", 0);
        dictionary.Add("LevelMoninoMobile", 0);
        dictionary.Add("LevelSlavianskMobile", 0);
        dictionary.Add("Ruin3", 0);
        dictionary.Add("LevelAttack", 0);
        dictionary.Add("LevelOkop1", 0);
        dictionary.Add("LevelOkop2", 0);
        dictionary.Add("LevelRock", 0);
        dictionary.Add("LevelKanion", 0);
        dictionary.Add("LevelRockFar", 0);
        dictionary.Add("LevelForest", 0);
        dictionary.Add("LevelRiverIsland", 0);
        dictionary.Add("LevelRockLake", 0);
        _levels = dictionary;
	}

    public void SaveLastHappend(string levelName)
    {
        // In arcade mode the last played level is never stored and always reads back as "".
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
        if (GameSettings.IsArcade)
			return "";
        if (!PlayerPrefs.HasKey("LevelLastHappend"))
			return "";
        return PlayerPrefs.GetString("LevelLastHappend");
    }

	public void Save()
	{
		// The trailing ';' makes Split return 18 parts. The extra empty part is never read.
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
        string str = GameSettings.IsArcade ? "ArcadeLevelsSettings" : "LevelsSettings";
		// When no data exists yet, the zero defaults are written for the current mode.
		if (!PlayerPrefs.HasKey(str))
		{
			Save();
			return;
		}
		string data = PlayerPrefs.GetString(str);
		try
		{
			string[] array = data?.Split(new char[] { ';' });
		    // A parse error stops loading there, and the remaining levels keep their values.
		    if (array?.Length != 0)
		    {
		        _levels["LevelHillDefense"] = Convert.ToInt32(array[0]);
		        if (array.Length > 1)
                {
                    _levels["Ruin1"] = Convert.ToInt32(array[1]);
                }
                if (array.Length > 2)
                {
                    _levels["Ruin2"] = Convert.ToInt32(array[2]);
                }
                if (array.Length > 3)
                {
                    _levels["Ruin4"] = Convert.ToInt32(array[3]);
                }
                if (array.Length > 4)
                {
                    _levels["LevelKramatorskMobile"] = Convert.ToInt32(array[4]);
                }
                if (array.Length > 5)
                {
                    _levels["LevelMoninoMobile"] = Convert.ToInt32(array[5]);
                }
                if (array.Length > 6)
                {
                    _levels["LevelSlavianskMobile"] = Convert.ToInt32(array[6]);
                }
                if (array.Length > 7)
                {
                    _levels["Ruin3"] = Convert.ToInt32(array[7]);
                }
                if (array.Length > 8)
                {
                    _levels["LevelAttack"] = Convert.ToInt32(array[8]);
                }
                if (array.Length > 9)
                {
                    _levels["LevelOkop1"] = Convert.ToInt32(array[9]);
                }
                if (array.Length > 10)
                {
                    _levels["LevelOkop2"] = Convert.ToInt32(array[10]);
                }
                if (array.Length > 11)
                {
                    _levels["LevelRock"] = Convert.ToInt32(array[11]);
                }
                if (array.Length > 12)
                {
                    _levels["LevelKanion"] = Convert.ToInt32(array[12]);
                }
                if (array.Length > 13)
                {
                    _levels["LevelRockFar"] = Convert.ToInt32(array[13]);
                }
                if (array.Length > 14)
                {
                    _levels["LevelForest"] = Convert.ToInt32(array[14]);
                }
                if (array.Length > 15)
                {
                    _levels["LevelRiverIsland"] = Convert.ToInt32(array[15]);
                }
                if (array.Length > 16)
                {
                    _levels["LevelRockLake"] = Convert.ToInt32(array[16]);
                }
            }
		}
		catch (Exception)
		{
		}
	}
}
