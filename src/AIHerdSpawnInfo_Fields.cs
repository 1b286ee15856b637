using UnityEngine;

/// <summary>
/// The (min, max) ranges of AIHerdSpawnInfo. The constructor in AIHerdSpawnInfo.cs gives
/// their defaults and the loader overwrites them from the file.
/// </summary>
public abstract partial class AIHerdSpawnInfo
{
    /// <summary>
    /// Seconds until the herd spawns again, (min, max).
    /// </summary>
    public Vector2 RespawnTime;

    /// <summary>
    /// Seconds a unit waits between jobs while attacking, (min, max).
    /// </summary>
    public Vector2 WaitTimeJobAttack;

    /// <summary>
    /// Seconds a unit waits between jobs while defending, (min, max).
    /// </summary>
    public Vector2 WaitTimeJobDefend;

    /// <summary>
    /// Seconds a unit waits between jump jobs, (min, max).
    /// </summary>
    public Vector2 WaitTimeJobJump;

    /// <summary>
    /// Seconds a unit waits between jump jobs while defending, (min, max).
    /// </summary>
    public Vector2 WaitTimeJobJumpDefend;

    /// <summary>
    /// Seconds a unit waits between jump jobs while attacking, (min, max).
    /// </summary>
    public Vector2 WaitTimeJobJumpAttack;
}
