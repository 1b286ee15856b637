using UnityEngine;

/// <summary>
/// Build values that depend on the material a wall, floor or roof is made of.
/// </summary>
[System.Serializable]
public class PSIMatInfos
{
    public PSIBuildInfo PSIBuildInfo = new PSIBuildInfo();
    public PSIBuildFailInfo PSIBuildFailInfo = new PSIBuildFailInfo();
    public PSIBuildStatus PSIBuildStatus = new PSIBuildStatus();
    public PSIBuildRoomInfo PSIBuildRoomInfo = new PSIBuildRoomInfo();
}
