/*
 * Builds an inner construction entry from a type, terrain block and rotation, always with a fixed
 * offset of half a unit on x and z.
 */
using UnityEngine;

public partial struct BuildConstructionInnerInfoSingle {

    public static BuildConstructionInnerInfoSingle CreateInfo(BuildConstructionInnerInfoSingle.TYPE type, TerrainBlock t, 
        BuildComponentBase.ROATATION_TYPE r)
    {
        // Offset calculation
        return new BuildConstructionInnerInfoSingle()
        {
            Type = type,
            TerrainBlock = t,
            RotationType = r,
            OffSet = new Vector3(0.5f, 0f, 0.5f),
        };
    }
}
