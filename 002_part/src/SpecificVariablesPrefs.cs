/*
 * Stores a semicolon-separated string under "SpecificVariables". Get reads only its first field,
 * as a bool, into GameSettings.IsLowMemoryMessageWasShown.
 */
using System;
using UnityEngine;

    public class SpecificVariablesPrefs
    {
        public void Save(string value)
        {
            try
            {
                PlayerPrefs.SetString("SpecificVariables", value);
            }
            catch (Exception)
            { }
        }

        public void Get()
        {
            if (!PlayerPrefs.HasKey("SpecificVariables"))
            {
                // On first run "False" is stored, and the flag is left at its current value.
                Save(false.ToString());
                return;
            }

            string data = PlayerPrefs.GetString("SpecificVariables");
            try
            {
                string[] fields = data?.Split(new[] { ';' });
                // Text that Convert.ToBoolean cannot parse throws, and the catch leaves the flag
                // unchanged.
                if (fields?.Length != 0)
                {
                    GameSettings.IsLowMemoryMessageWasShown = Convert.ToBoolean(fields[0]);
                }
            }
            catch (Exception)
            { }
        }
    }
