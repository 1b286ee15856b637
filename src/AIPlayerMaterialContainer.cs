using UnityEngine;

/// <summary>
/// What a player's things look like: the general colour set (MCs, shared from
/// AIPlayerManager.MCS) and the material his build previews are drawn with.
/// </summary>
[System.Serializable]
public class AIPlayerMaterialContainer
{
    /// <summary>
    /// Material and tint of a build component preview (blueprint).
    /// </summary>
    [System.Serializable]
    public class BCPreMaterialInfo
    {
        /// <summary>
        /// Set from the engine's assets; kept as given.
        /// </summary>
        public Material MaterialPre;

        public Color ColorMaterialPreSpecial = Color.white;
    }

    public AIPlayerGeneralColorContainer MCs = new AIPlayerGeneralColorContainer();

    private BCPreMaterialInfo buildComponentPreMaterialInfo = new BCPreMaterialInfo();

    /// <summary>
    /// The preview tint follows the player's blueprint colour.
    /// </summary>
    public BCPreMaterialInfo BuildComponentPreMaterialInfo
    {
        get
        {
            buildComponentPreMaterialInfo.ColorMaterialPreSpecial = MCs.ColorBluePrint;
            return buildComponentPreMaterialInfo;
        }
    }
}
