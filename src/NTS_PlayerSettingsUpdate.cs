using System;
using UnityEngine;

/// <summary>
/// Camera and view settings of a player, so the others can show where he looks.
/// </summary>
public struct NTS_PlayerSettingsUpdate
{
    public Vector3    Position;
    public Quaternion Rotation;
    public byte       ExplorerMode;
    public byte       BuildTransparentMode;
    public Int32      BuildTransparentLayer;
    public Int32      CaveTransparentLayer;
    public byte       TransparentMode;
}
