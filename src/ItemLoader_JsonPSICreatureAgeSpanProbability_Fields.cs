using UnityEngine;

public static partial class ItemLoader
{
    public partial class JsonPSI
    {
        /// <summary>
        /// The (min, max) age span of this entry as read from the file; the constructor in
        /// ItemLoader_JsonBuildModulesTerrainCreatureTechnology.cs gives its default of 1 to 2.
        /// </summary>
        public partial class JsonPSICreatureAgeSpanProbability
        {
            public Vector2 AgeSpan;
        }
    }
}
