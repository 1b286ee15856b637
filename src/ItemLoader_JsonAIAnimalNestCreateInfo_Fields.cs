using UnityEngine;

public static partial class ItemLoader
{
    /// <summary>
    /// The (min, max) ranges of JsonAIAnimalNestCreateInfo as read from the file; the constructor in
    /// ItemLoader_EvolvingWorld.cs gives their defaults. They are copied to AIAnimalNestCreateInfo.
    /// </summary>
    public partial class JsonAIAnimalNestCreateInfo
    {
        public Vector2 StartSpawnFactor;

        public Vector2 JobWaitTimeStart;

        public Vector2 JobWaitTimeNest;

        public Vector2 JobWaitTimeAttack;

        public Vector2 JobWaitTimeDefend;
    }
}
