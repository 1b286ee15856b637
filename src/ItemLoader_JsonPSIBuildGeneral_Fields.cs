using UnityEngine;

public static partial class ItemLoader
{
    public partial class JsonPSI
    {
        /// <summary>
        /// The local positions of a building's icons as read from the file; the constructor in
        /// ItemLoader_JsonItemPropertiesCombatBuild.cs starts all four one unit up on Y.
        /// </summary>
        public partial class JsonPSIBuildGeneral
        {
            public Vector3 PositionInfoIcon;
            public Vector3 PositionJobSelect;
            public Vector3 PositionSelectIcon;
            public Vector3 PositionAimingIcon;
        }
    }
}
