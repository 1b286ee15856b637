using UnityEngine;

/// <summary>
/// The (min, max) ranges of AIAnimalQuestCreateInfo. The constructor in AIAnimalQuestCreateInfo.cs gives
/// their defaults and the loader overwrites them from the file.
/// </summary>
public partial class AIAnimalQuestCreateInfo
{
    /// <summary>
    /// Seconds a unit waits between jobs after spawning, (min, max).
    /// </summary>
    public Vector2 JobWaitTimeStart;

    /// <summary>
    /// Seconds a unit waits between jobs while attacking, (min, max).
    /// </summary>
    public Vector2 JobWaitTimeAttack;

    /// <summary>
    /// Seconds a unit waits between jobs while defending, (min, max).
    /// </summary>
    public Vector2 JobWaitTimeDefend;

    /// <summary>
    /// Seconds a unit waits before it leaves the map, (min, max).
    /// </summary>
    public Vector2 JobWaitTimeLeaveMap;

    /// <summary>
    /// Seconds a unit waits between jump jobs while defending, (min, max).
    /// </summary>
    public Vector2 JobWaitTimeJobJumpDefend;

    /// <summary>
    /// Seconds a unit waits between jump jobs while attacking, (min, max).
    /// </summary>
    public Vector2 JobWaitTimeJobJumpAttack;
}
