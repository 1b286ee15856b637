using UnityEngine;

public static partial class ItemLoader
{
    /// <summary>
    /// The (min, max) ranges of JsonAINpcCreateEquipInfo as read from the file; the constructor in
    /// ItemLoader_EvolvingWorld.cs gives their defaults. They are copied to AINpcCreateEquipInfo.
    /// </summary>
    public partial class JsonAINpcCreateEquipInfo
    {
        public Vector2 MeleeToRangeProbability;

        public Vector2 MeleeHasShieldProbability;
    }
}
