using UnityEngine;

public static partial class ItemLoader
{
    /// <summary>
    /// The (min, max) ranges of JsonAIAnimalQuestCreateInfo as read from the file; the constructor in
    /// ItemLoader_EvolvingWorld.cs gives their defaults. They are copied to AIAnimalQuestCreateInfo.
    /// </summary>
    public partial class JsonAIAnimalQuestCreateInfo
    {
        public Vector2 JobWaitTimeStart;

        public Vector2 JobWaitTimeAttack;

        public Vector2 JobWaitTimeDefend;

        public Vector2 JobWaitTimeLeaveMap;

        public Vector2 JobWaitTimeJobJumpDefend;

        public Vector2 JobWaitTimeJobJumpAttack;
    }
}
