using UnityEngine;

/// <summary>
/// The (min, max) ranges of AIEvolveInfo. The constructor in AIEvolveInfo.cs gives
/// their defaults and the loader overwrites them from the file.
/// </summary>
public partial class AIEvolveInfo
{
    /// <summary>
    /// Seconds until the next evolve step, (min, max).
    /// </summary>
    public Vector2 TimeEvolveNext;

    /// <summary>
    /// Seconds between evolve checks, (min, max).
    /// </summary>
    public Vector2 TimeEvolveCheck;

    /// <summary>
    /// Seconds the evolving waits after an attack, (min, max).
    /// </summary>
    public Vector2 TimeEvolveAfterAttack;
}
