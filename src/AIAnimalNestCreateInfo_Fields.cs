using UnityEngine;

/// <summary>
/// The (min, max) ranges of AIAnimalNestCreateInfo. The constructor in AIAnimalNestCreateInfo.cs gives
/// their defaults and the loader overwrites them from the file.
/// </summary>
public partial class AIAnimalNestCreateInfo
{
    /// <summary>
    /// Share of the spawn slots filled at the start, as a (min, max) range.
    /// </summary>
    public Vector2 StartSpawnFactor;

    /// <summary>
    /// Seconds a unit waits between jobs after spawning, (min, max).
    /// </summary>
    public Vector2 JobWaitTimeStart;

    /// <summary>
    /// Seconds a unit waits between jobs around its nest, (min, max).
    /// </summary>
    public Vector2 JobWaitTimeNest;

    /// <summary>
    /// Seconds a unit waits between jobs while attacking, (min, max).
    /// </summary>
    public Vector2 JobWaitTimeAttack;

    /// <summary>
    /// Seconds a unit waits between jobs while defending, (min, max).
    /// </summary>
    public Vector2 JobWaitTimeDefend;
}
