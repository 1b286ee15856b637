using UnityEngine;

/// <summary>
/// The (min, max) ranges of AIHerdSpawnInfoContainer. The constructor in AIHerdSpawnInfoContainer.cs gives
/// their defaults and the loader overwrites them from the file.
/// </summary>
public abstract partial class AIHerdSpawnInfoContainer
{
    /// <summary>
    /// Share of the production the spawned components start with, (min, max).
    /// </summary>
    public Vector2 StartBCMProductionsFactor;
}
