/*
 * Stores the three equipped types from WeaponState as one PlayerPrefs string and reads them back
 * into WeaponState.
 */
using System;
using UnityEngine;

public class PlayerAmmunitionPrefs
{
    // Methods
    public void Save()
    {
        // Stored as enum names joined by ';' in the order rifle, binoculars, weather, e.g.
        // "VSK94;x7;ZeroMeteo". Load reads them back in that order.
        string data = string.Concat(new object[]
        {WeaponState.CurrentRifleType, ";", WeaponState.CurrentBinocularisType, ";", WeaponState.CurrentMeteoType});
        try
        {
            PlayerPrefs.SetString("PlayerAmmunition", data);
        }
        catch (Exception)
        {
        }
    }

    public void Load()
    {
        // With nothing stored, Load writes the current WeaponState values so the key exists on the
        // next run.
        if (!PlayerPrefs.HasKey("PlayerAmmunition"))
        {
            Save();
            return;
        }

        string value = PlayerPrefs.GetString("PlayerAmmunition");
        try
        {
            if (value != null)
            {
                string[] values = value.Split(';');
                if (values != null && values.Length != 0)
                {
                    // Enum.Parse ignores case here. A field that fails to parse throws, and the
                    // catch keeps the fields assigned before it and leaves later ones unchanged. A
                    // string with fewer fields updates only the types it holds.
                    WeaponState.CurrentRifleType =
                        (RiflesEnum) Enum.Parse(typeof(RiflesEnum), values[0], true);
                    if (values.Length > 1)
                    {
                        WeaponState.CurrentBinocularisType =
                            (BinocularisEnum) Enum.Parse(typeof(BinocularisEnum), values[1], true);
                    }

                    if (values.Length > 2)
                    {
                        WeaponState.CurrentMeteoType =
                            (MeteoEnum) Enum.Parse(typeof(MeteoEnum), values[2], true);
                    }
                }
            }
        }
        catch (Exception)
        {
        }
    }
}
