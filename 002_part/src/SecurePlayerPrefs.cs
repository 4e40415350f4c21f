/*
 * Static wrappers over PlayerPrefs that return a given default, or an empty string, when a key is
 * absent, and otherwise pass values straight through.
 */
using UnityEngine;

    public static class SecurePlayerPrefs
    {
        public static void SetInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
        }

        public static void SetString(string key, string value, string password)
        {
            PlayerPrefs.SetString(key, value);
        }

        public static string GetString(string key, string password)
        {
            return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key) : "";
        }

        public static string GetString(string key, string defaultValue, string password)
        {
            // Returns defaultValue only when the key is missing; a stored empty string comes back
            // as it is.
            return HasKey(key) ? GetString(key, password) : defaultValue;
        }

        public static int GetInt(string key, int defaultValue)
        {
            return HasKey(key) ? PlayerPrefs.GetInt(key, defaultValue) : defaultValue;
        }

        public static bool HasKey(string key)
        {
            return PlayerPrefs.HasKey(key);
        }
    }
