/*
 * Value struct with a UInt64 SteamID, an Int32 client ID, an NTClient.STATUS value, a client name,
 * a host flag and a version string.
 */
using UnityEngine;
using System;
using Steamworks;

public struct NTS_NTClientInfo
{
    public UInt64 SteamID;
    public Int32 ClientID;
    public NTClient.STATUS Status;
    public string ClientName;
    public Boolean IsHost;
    public string Version;
}
