using UnityEngine;

public static partial class ItemLoader
{
    public partial class JsonPSI
    {
        /// <summary>
        /// The per-axis mesh scale of the plant as read from the file; the constructor in
        /// ItemLoader_JsonBuildModulesTerrainCreatureTechnology.cs gives its default of 1.2 on each axis.
        /// </summary>
        public partial class JsonPSITerrainPlant
        {
            public Vector3 MeshMultiplier;
        }
    }
}
