using UnityEngine;

/// <summary>
/// The (min, max) ranges of AINpcGroupAttackInfo. The constructor in AINpcGroupAttackInfo.cs gives
/// their defaults and the loader overwrites them from the file.
/// </summary>
public partial class AINpcGroupAttackInfo
{
    /// <summary>
    /// Seconds the colonists wait while the attack prepares, (min, max).
    /// </summary>
    public Vector2 PrepareColonistWaitTime;
}
