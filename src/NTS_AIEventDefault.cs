using System;
using UnityEngine;

/// <summary>
/// Start of a default AI event: the event, its owner, the npc and the build components it concerns.
/// </summary>
public struct NTS_AIEventDefault
{
    public Int32   EventID;
    public Int64   TimeStamp;
    public byte    Type;
    public Int32   OwnerID;
    public Int32   NTIdentityNpc;
    public Int32   ItemAIEventID;
    public Int32[] NTIdentityIDsBuildComponent;
    public Boolean IsIgnoreAudioStart;
}
