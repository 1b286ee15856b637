using UnityEngine;

/// <summary>
/// A part set into a wall opening (a door or a window): its kind, block, rotation, the offset of
/// its visual, and whether it may be built (or destroyed) there.
/// </summary>
public partial struct BuildConstructionInnerInfoSingle
{
    public enum TYPE { DOOR, WINDOW }

    public TYPE Type;

    public TerrainBlock TerrainBlock;

    public BuildComponentBase.ROATATION_TYPE RotationType;

    public Vector3 OffSet;

    public bool IsBuildingValid;
}
