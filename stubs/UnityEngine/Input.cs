// Stand-in for UnityEngine.Input (Unity engine, not available here): the host presses the keys.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }

        /// <summary>Host: the key goes down in the next frame (GetKeyDown is true for that frame).</summary>
        public static void PressKey(KeyCode key) { s_Down.Add(key); }

        internal static void EndFrame() { s_Down.Clear(); }
        internal static void ResetAll() { s_Down.Clear(); }
    }

    public enum KeyCode { Escape = 27 }
}
