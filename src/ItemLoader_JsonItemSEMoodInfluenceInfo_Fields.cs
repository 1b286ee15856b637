using UnityEngine;

public static partial class ItemLoader
{
    partial class JsonItemsSE
    {
        /// <summary>
        /// The (min, max) range of the mood influence as read from the file; the constructor in
        /// ItemLoader_JsonItemModifiersAndContainers.cs gives its default of 0 to 1.
        /// </summary>
        public partial class JsonItemSEMoodInfluenceInfo
        {
            public Vector2 Range;
        }
    }
}
