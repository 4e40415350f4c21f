// Stand-in for UnityEngine.LayerMask (Unity engine, not available here): layer names and numbers.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        // Unity's built-in layers; a name the game asks for gets the next free number from 8 on,
        // below the numbers the game uses directly (24, 25, 29, 30, 31).
        static readonly List<string> s_Names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null };

        public static int NameToLayer(string layerName)
        {
            int layer = s_Names.IndexOf(layerName);
            if (layer < 0 && !string.IsNullOrEmpty(layerName) && s_Names.Count < 24)
            {
                s_Names.Add(layerName);
                layer = s_Names.Count - 1;
            }
            return layer;
        }
    }
}
