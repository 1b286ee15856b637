using UnityEngine;

public static partial class ItemLoader
{
    partial class JsonItemsSE
    {
        /// <summary>
        /// The (min, max) shock and immobilized times of burning as read from the file; the
        /// constructor in ItemLoader_JsonItemModifiersAndContainers.cs starts both at (0, 0).
        /// </summary>
        public partial class JsonItemSEBurning
        {
            public Vector2 ShockTime;
            public Vector2 ImmobilizedTime;
        }
    }
}
