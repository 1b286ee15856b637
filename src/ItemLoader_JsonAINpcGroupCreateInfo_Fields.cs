using UnityEngine;

public static partial class ItemLoader
{
    /// <summary>
    /// The (min, max) ranges of JsonAINpcGroupCreateInfo as read from the file; the constructor in
    /// ItemLoader_EvolvingWorld.cs gives their defaults. They are copied to AINpcGroupCreateInfo.
    /// </summary>
    public partial class JsonAINpcGroupCreateInfo
    {
        public Vector2 WaitTimes;

        public Vector2 WaitTimesCaptive;
    }
}
