using UnityEngine;

public static partial class ItemLoader
{
    public partial class JsonPSI
    {
        /// <summary>
        /// The (min, max) hearing distance of the sound as read from the file; the constructor in
        /// ItemLoader_JsonBuildModulesTerrainCreatureTechnology.cs gives its default of 5 to 30, as PSIAudioInfo does.
        /// </summary>
        public partial class JsonPSIAudioInfo
        {
            public Vector2 Range;
        }
    }
}
