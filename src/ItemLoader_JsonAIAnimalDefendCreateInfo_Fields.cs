using UnityEngine;

public static partial class ItemLoader
{
    /// <summary>
    /// The (min, max) ranges of JsonAIAnimalDefendCreateInfo as read from the file; the constructor in
    /// ItemLoader_EvolvingWorld.cs gives their defaults. They are copied to AIAnimalDefendCreateInfo.
    /// </summary>
    public partial class JsonAIAnimalDefendCreateInfo
    {
        public Vector2 StartSpawnFactor;

        public Vector2 JobWaitTimeStart;

        public Vector2 JobWaitTimeAttack;

        public Vector2 JobWaitTimeDefend;

        public Vector2 JobWaitTimeLeaveMap;

        public Vector2 JobWaitTimeJobJumpDefend;

        public Vector2 JobWaitTimeJobJumpAttack;
    }
}
