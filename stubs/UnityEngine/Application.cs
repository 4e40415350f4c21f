// Stand-in for UnityEngine.Application (Unity engine, not available here): OpenURL and Quit are recorded and printed;
// Quit writes PlayerPrefs first, as Unity does when the application quits.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Application
    {
        public static readonly List<string> OpenedUrls = new List<string>();
        public static bool QuitRequested { get; private set; }

        public static string persistentDataPath { get { return EngineHost.DataPath; } }

        /// <summary>From the environment (LANGUAGE, LC_ALL, LANG): Russian for "ru", else English.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                foreach (var name in new[] { "LANGUAGE", "LC_ALL", "LANG" })
                {
                    var v = Environment.GetEnvironmentVariable(name);
                    if (!string.IsNullOrEmpty(v)) return v.StartsWith("ru", StringComparison.OrdinalIgnoreCase) ? SystemLanguage.Russian : SystemLanguage.English;
                }
                return SystemLanguage.English;
            }
        }

        public static void OpenURL(string url) { OpenedUrls.Add(url); Console.WriteLine("OpenURL " + url); }
        public static void Quit() { PlayerPrefs.Save(); QuitRequested = true; Console.WriteLine("Quit"); }

        internal static void ResetRecords() { OpenedUrls.Clear(); QuitRequested = false; }
    }

    public enum SystemLanguage { English = 10, Russian = 30 }
}
