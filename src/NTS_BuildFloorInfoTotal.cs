using System;
using UnityEngine;

/// <summary>
/// A floor build order over a rectangle of terrain blocks, with the network ids of the new floor
/// pieces.
/// </summary>
public struct NTS_BuildFloorInfoTotal
{
    public Int64   TimeStamp;
    public Boolean IsInstantBuild;
    public Int32   OwnerID;
    public byte    Priority;
    public Int32   TerrainBlockStart;
    public Int32   TerrainBlockEnd;
    public Int32   ItemID;
    public byte[]  NTIdentityIdIndices;
    public Int32[] NTIdentityIds;
}
