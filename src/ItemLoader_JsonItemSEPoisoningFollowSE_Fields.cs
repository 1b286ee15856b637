using UnityEngine;

public static partial class ItemLoader
{
    partial class JsonItemsSE
    {
        /// <summary>
        /// The peak window of a follow-up status effect as read from the file: the (min, max)
        /// range, the chance and the value, copied one to one into ItemSEPoisoningFollowSE.
        /// </summary>
        public partial class JsonItemSEPoisoningFollowSE
        {
            public Vector2 PeakRange;
            public float PeakProbability;
            public float PeakValue;
        }
    }
}
