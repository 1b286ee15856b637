using UnityEngine;

/// <summary>
/// The (min, max) ranges of AINpcCreateEquipInfo. The constructor in AINpcCreateEquipInfo.cs gives
/// their defaults and the loader overwrites them from the file.
/// </summary>
public partial class AINpcCreateEquipInfo
{
    /// <summary>
    /// Chance, as a (min, max) range, that a melee fighter gets a range weapon instead.
    /// </summary>
    public Vector2 MeleeToRangeProbability;

    /// <summary>
    /// Chance, as a (min, max) range, that a melee fighter carries a shield.
    /// </summary>
    public Vector2 MeleeHasShieldProbability;
}
