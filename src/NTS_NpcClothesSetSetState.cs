using System;
using UnityEngine;

/// <summary>
/// Sets the hair and clothes of an npc.
/// </summary>
public struct NTS_NpcClothesSetSetState
{
    public Int32                 NTIdentityIDNpc;
    public Int32                 HairSetID;
    public Color32               HairSetColor;
    public NTS_NpcClothesSetInfo NTS_NpcClothesSetInfo;
}
