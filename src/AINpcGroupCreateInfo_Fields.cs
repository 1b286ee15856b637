using UnityEngine;

/// <summary>
/// The (min, max) ranges of AINpcGroupCreateInfo. The constructor in AINpcGroupCreateInfo.cs gives
/// their defaults and the loader overwrites them from the file.
/// </summary>
public partial class AINpcGroupCreateInfo
{
    /// <summary>
    /// Seconds the group waits at its target, (min, max).
    /// </summary>
    public Vector2 WaitTimes;

    /// <summary>
    /// Seconds a group with captives waits at its target, (min, max).
    /// </summary>
    public Vector2 WaitTimesCaptive;
}
