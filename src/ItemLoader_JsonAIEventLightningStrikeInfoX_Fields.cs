using UnityEngine;

public static partial class ItemLoader
{
    public partial class JsonItemAIEvents
    {
        public partial class JsonItemAIEvent
        {
            /// <summary>
            /// The (min, max) ranges of a lightning strike as read from the file; the constructor
            /// in ItemLoader_JsonAIDialogsQuestsTradesEvents.cs gives their defaults.
            /// </summary>
            public partial class JsonAIEventLightningStrikeInfoX
            {
                public Vector2 BuildComponentDamageValue;

                public Vector2 BuildComponentLoadValue;

                public Vector2 BuildComponentOverPoweredValue;
            }
        }
    }
}
