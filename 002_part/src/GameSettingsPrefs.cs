/*
 * Stores GameSettings flags, ranges, joystick speed and the Unity quality level as one
 * semicolon-separated string under the PlayerPrefs key "GameSettings". Save writes the fields in a
 * fixed order and Load reads them back by position, so the two orders must match. On first run
 * Load writes the defaults. On later runs it applies only as many fields as the stored string
 * holds, and the remaining settings keep their current GameSettings values.
 */
using System;
using UnityEngine;

public class GameSettingsPrefs
{
    public void Save()
    {
        // Each bool is written as True or False, which Convert.ToBoolean parses back. Index 4 is
        // the quality level and index 11 is the float SpeedJoy. A new setting must be appended at
        // the end so that older saved strings still line up.
        string strData = GameSettings.IsDrawInstansing + ";" + GameSettings.IsEnableScopeDisplay + ";" + GameSettings.IsUseTracerBullets +
            ";" + GameSettings.IsShowWeaponEquipmentButtons + ";" + QualitySettings.GetQualityLevel() + ";" + GameSettings.IsEnableAutoZeroVertical +
            ";" + GameSettings.IsUseTargetDirectionsCompas + ";" + GameSettings.IsUseMoveTouchTypeAbsolute + ";" + GameSettings.IsUseRotateTouchTypeAbsolute
            + ";" + GameSettings.GrassRange + ";" + GameSettings.TreeRange + ";" + GameSettings.SpeedJoy + ";" + GameSettings.IsShadow + ";" + GameSettings.IsRealNature + ";" + GameSettings.IsShowFlyBullet;
        try
        {
            PlayerPrefs.SetString("GameSettings", strData);
        }
        catch (Exception)
        { }
    }

    public void Load()
    {
        if (!PlayerPrefs.HasKey("GameSettings"))
        {
            // With no saved string, quality level 1 is applied and Save stores it along with the
            // current GameSettings values, so the next Load finds the key.
            QualitySettings.SetQualityLevel(1);
            Save();
            return;
        }
        string data = PlayerPrefs.GetString("GameSettings");
        try
        {
            string[] values = data?.Split(new char[] { ';' });
            // A stored empty string splits into one empty field. Convert.ToBoolean throws on it,
            // and the catch leaves every setting unchanged.
            if (values?.Length != 0)
            {
                GameSettings.IsDrawInstansing = Convert.ToBoolean(values[0]);
                // The length guards let shorter strings load. For example,
                // "True;False;True;True;2" has five fields, so the first four flags and quality 2
                // are applied and later settings keep their values. A field that fails to parse
                // stops the rest, but the fields before it stay applied.
                if (values.Length > 1)
                {
                    GameSettings.IsEnableScopeDisplay = Convert.ToBoolean(values[1]);
                }
                if (values.Length > 2)
                {
                    GameSettings.IsUseTracerBullets = Convert.ToBoolean(values[2]);
                }
                if (values.Length > 3)
                {
                    GameSettings.IsShowWeaponEquipmentButtons = Convert.ToBoolean(values[3]);
                }
                if (values.Length > 4)
                {
                    QualitySettings.SetQualityLevel(Convert.ToInt32(values[4]), true);
                }
                if (values.Length > 5)
                {
                    GameSettings.IsEnableAutoZeroVertical = Convert.ToBoolean(values[5]);
                }
                if (values.Length > 6)
                {
                    GameSettings.IsUseTargetDirectionsCompas = Convert.ToBoolean(values[6]);
                }
                if (values.Length > 7)
                {
			        GameSettings.IsUseMoveTouchTypeAbsolute = Convert.ToBoolean(values[7]);
                }
                if (values.Length > 8)
                {
                    GameSettings.IsUseRotateTouchTypeAbsolute = Convert.ToBoolean(values[8]);
                }
                if (values.Length > 9)
                {
                    GameSettings.GrassRange = Convert.ToInt32(values[9]);
                }
                if (values.Length > 10)
                {
                    GameSettings.TreeRange = Convert.ToInt32(values[10]);
                }
                if (values.Length > 11)
                {
                    GameSettings.SpeedJoy = Convert.ToSingle(values[11]);
                }
                if (values.Length > 12)
                {
                    GameSettings.IsShadow = Convert.ToBoolean(values[12]);
                }
                if (values.Length > 13)
                {
                    GameSettings.IsRealNature = Convert.ToBoolean(values[13]);
                }
                if (values.Length > 14)
                {
                    GameSettings.IsShowFlyBullet = Convert.ToBoolean(values[14]);
                }
            }
        }
        catch (Exception)
        { }
    }
}
