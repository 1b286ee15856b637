using System;
using UnityEngine;

/// <summary>
/// Start position and game settings one player chose in the new game menu.
/// </summary>
public struct NTS_NewGameStartPositionsUpdate
{
    public Int32   OwnerID;
    public Vector2 Position;
    public Boolean IsHost;
    public Int32   Difficulty;
    public byte    TechSpeed;
    public Int32   PeaceDays;
}
