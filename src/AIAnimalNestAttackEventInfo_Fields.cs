using UnityEngine;

/// <summary>
/// The (min, max) ranges of AIAnimalNestAttackEventInfo. The constructor in
/// AIAnimalNestCreateInfo.cs gives their defaults and the loader overwrites them from the file.
/// </summary>
public partial class AIAnimalNestAttackEventInfo
{
    /// <summary>
    /// Seconds until the nest sends its next attack, (min, max).
    /// </summary>
    public Vector2 TimeRespawn;

    /// <summary>
    /// Chance, as a (min, max) range, that the attack goes for the default target.
    /// </summary>
    public Vector2 ProbabilityAttackDefaultTarget;
}
