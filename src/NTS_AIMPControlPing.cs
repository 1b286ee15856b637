using System;
using UnityEngine;

/// <summary>
/// Ping of a multiplayer control marker: its position, the sending AI player and the players who
/// may see it.
/// </summary>
public struct NTS_AIMPControlPing
{
    public Vector3 Position;
    public Int32   AIPlayerIDThis;
    public Int32[] AIPlayerIDsVisible;
    public byte    Type;
}
