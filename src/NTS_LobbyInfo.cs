using System;
using UnityEngine;
using KSNet;

/// <summary>
/// Lobby size limit.
/// </summary>
public struct NTS_LobbyInfo
{
    public Int32 MaxPlayers;
}
