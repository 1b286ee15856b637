using UnityEngine;

public static partial class ItemLoader
{
    /// <summary>
    /// The (min, max) ranges of JsonAIAnimalNestAttackEventInfo as read from the file; the constructor in
    /// ItemLoader_EvolvingWorld.cs gives their defaults. They are copied to AIAnimalNestAttackEventInfo.
    /// </summary>
    public partial class JsonAIAnimalNestAttackEventInfo
    {
        public Vector2 TimeRespawn;

        public Vector2 ProbabilityAttackDefaultTarget;
    }
}
