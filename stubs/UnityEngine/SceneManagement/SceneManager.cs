// Stand-in for UnityEngine.SceneManagement (Unity engine, not available here). Scenes are not
// written, so a scene loaded by name starts empty: the old scene's objects go, except those kept
// by DontDestroyOnLoad.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public string path { get { return name; } }
    }

    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        static string s_Active = "";
        static readonly List<KeyValuePair<string, AsyncOperation>> s_Pending = new List<KeyValuePair<string, AsyncOperation>>();

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return new Scene { name = s_Active }; }

        /// <summary>Inside a frame the scene changes at its end, as Unity's; outside one, at once.</summary>
        public static void LoadScene(string sceneName)
        {
            if (EngineHost.InFrame) s_Pending.Add(new KeyValuePair<string, AsyncOperation>(sceneName, new AsyncOperation()));
            else Load(sceneName);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            s_Pending.Add(new KeyValuePair<string, AsyncOperation>(sceneName, op));
            return op;
        }

        internal static void EndOfFrame()
        {
            foreach (var pending in s_Pending.ToArray())
            {
                if (!pending.Value.allowSceneActivation) continue;
                s_Pending.Remove(pending);
                Load(pending.Key);
                pending.Value.m_Done = true;
            }
        }

        static void Load(string sceneName)
        {
            EngineHost.UnloadScene();
            s_Active = sceneName;
            sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
        }

        internal static void ResetScenes()
        {
            s_Active = "";
            s_Pending.Clear();
            sceneLoaded = null;
        }
    }
}
