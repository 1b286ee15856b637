/*
 * Single-field struct holding a MaxPlayers count as Int32.
 */
using System;
using UnityEngine;

public struct NTS_LobbyInfo
{
    public Int32 MaxPlayers;
}
