using System;
using UnityEngine;

/// <summary>
/// One part of a split structure destruction: the ids destroyed in this part, with part index and
/// counts of the whole.
/// </summary>
public struct NTS_BUILDSTRUCTURE_DestroyN
{
    public Int64 TimeStamp;
    public byte Type;
    public Int32 NTIdentityIDDamageDealer;
    public Int32 NTIdentiyIDInitCLIENT;
    public Int32[] NTIdentidyIDs;
    public NTS_PowerSystemStateChanges NTS_PowerSystemStateChanges;
    public Int16 MaxLength;
    public byte MaxParts;
    public byte PartIndex;
}
