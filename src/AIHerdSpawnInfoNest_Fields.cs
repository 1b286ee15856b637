using UnityEngine;

/// <summary>
/// The (min, max) ranges of AIHerdSpawnInfoNest. The constructor in AIHerdSpawnInfoNest.cs gives
/// their defaults and the loader overwrites them from the file.
/// </summary>
public partial class AIHerdSpawnInfoNest
{
    /// <summary>
    /// Share of the spawn slots filled at the start, as a (min, max) range.
    /// </summary>
    public Vector2 StartSpawnFactor;
}
