using System;
using UnityEngine;

/// <summary>
/// State update of the hair and clothes of an npc.
/// </summary>
public struct NTS_StateUpdateNpcClothesSet
{
    public Int32                 NTIdentityIDNpc;
    public Int32                 HairSetID;
    public Color32               HairSetColor;
    public NTS_NpcClothesSetInfo NTS_NpcClothesSetInfo;
}
