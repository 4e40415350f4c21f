using System;
using UnityEngine;

/// <summary>
/// Saves settings as one ';'-joined string under "GameSettings". Index 4 holds the quality level
/// rather than a flag.
/// </summary>
public class GameSettingsPrefs
{
    public void Save()
    {
        // The order must match the indexes in Load. New settings can only be appended at the end,
        // so older strings still parse.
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
        // On first start, quality level 1 is set before Save, so the stored string records it.
        if (!PlayerPrefs.HasKey("GameSettings"))
        {
            QualitySettings.SetQualityLevel(1);
            Save();
            return;
        }
        string data = PlayerPrefs.GetString("GameSettings");
        try
        {
            string[] array = data?.Split(new char[] { ';' });
            // A parse error stops at that field. Settings read before it keep their loaded values,
            // and the later ones keep their current values.
            if (array?.Length != 0)
            {
                GameSettings.IsDrawInstansing = Convert.ToBoolean(array[0]);
                if (array.Length > 1)
                {
                    GameSettings.IsEnableScopeDisplay = Convert.ToBoolean(array[1]);
                }
                if (array.Length > 2)
                {
                    GameSettings.IsUseTracerBullets = Convert.ToBoolean(array[2]);
                }
                if (array.Length > 3)
                {
                    GameSettings.IsShowWeaponEquipmentButtons = Convert.ToBoolean(array[3]);
                }
                if (array.Length > 4)
                {
                    // The second argument also applies expensive changes such as anti-aliasing.
                    QualitySettings.SetQualityLevel(Convert.ToInt32(array[4]), true);
                }
                if (array.Length > 5)
                {
                    GameSettings.IsEnableAutoZeroVertical = Convert.ToBoolean(array[5]);
                }
                if (array.Length > 6)
                {
                    GameSettings.IsUseTargetDirectionsCompas = Convert.ToBoolean(array[6]);
                }
                if (array.Length > 7)
                {
			        GameSettings.IsUseMoveTouchTypeAbsolute = Convert.ToBoolean(array[7]);
                }
                if (array.Length > 8)
                {
                    GameSettings.IsUseRotateTouchTypeAbsolute = Convert.ToBoolean(array[8]);
                }
                if (array.Length > 9)
                {
                    GameSettings.GrassRange = Convert.ToInt32(array[9]);
                }
                if (array.Length > 10)
                {
                    GameSettings.TreeRange = Convert.ToInt32(array[10]);
                }
                if (array.Length > 11)
                {
                    GameSettings.SpeedJoy = Convert.ToSingle(array[11]);
                }
                if (array.Length > 12)
                {
                    GameSettings.IsShadow = Convert.ToBoolean(array[12]);
                }
                if (array.Length > 13)
                {
                    GameSettings.IsRealNature = Convert.ToBoolean(array[13]);
                }
                if (array.Length > 14)
                {
                    GameSettings.IsShowFlyBullet = Convert.ToBoolean(array[14]);
                }
            }
        }
        catch (Exception)
        { }
    }
}
