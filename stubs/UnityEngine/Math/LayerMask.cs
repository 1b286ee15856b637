// Stand-in for the Unity engine (UnityEngine): LayerMask, a bit mask of the 32 object layers, and the
// project's layer names (a fixed built-in table here, since there are no project settings).
using System;

namespace UnityEngine
{
    [Serializable]
    public struct LayerMask
    {
        /// <summary>Layer index -> name. Unity's built-in layers, then the game's own from 8 on.</summary>
        private static readonly string[] LayerNames =
        {
            "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null,
            "CreatureLayer", "BuildComponentTransparentLayer", "BuildComponentPreLayer",
            "BuildComponentPreTransparentLayer", "BuildRoofZoneLayer", "HighLightLayer",
            "BuildPowerCableLayer", "HighLightPowerCableLayer",
        };

        /// <summary>The mask bits: bit n set = layer n included.</summary>
        public int value;

        /// <summary>Index of the named layer, or -1 when there is no such layer.</summary>
        public static int NameToLayer(string layerName)
        {
            if (layerName == null)
            {
                return -1;
            }
            return Array.IndexOf(LayerNames, layerName);
        }

        /// <summary>The mask as its bits, as the engine converts it where an int layer mask is asked for.</summary>
        public static implicit operator int(LayerMask mask) => mask.value;

        public static implicit operator LayerMask(int intVal) => new LayerMask { value = intVal };

        public override string ToString() => value.ToString();
    }
}
