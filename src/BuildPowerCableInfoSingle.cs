using UnityEngine;

/// <summary>
/// Shape of one power cable piece: its block and the side of the block it lies on, its kind
/// (lying or running up a wall), the offset of its mesh in the block, its connectors to the
/// neighbouring cables, its owner, and whether it may be built (or destroyed) there. IsNullObject
/// marks a preview piece standing for an empty block.
/// </summary>
public struct BuildPowerCableInfoSingle
{
    public TerrainBlock TerrainBlock;

    public BuildingManager.DIRECTION_TYPE DirectionType;

    public BuildComponentPowerCable.TYPE Type;

    public Vector3 OffSet;

    public PowerCableConnectorInfo PowerCableConnectorInfo;

    public int OwnerID;

    public bool IsBuildingValid;

    public bool IsNullObject;
}
