/*
 * Value struct with an NPC identity, skill type and attribute ID bytes, and a Boolean value.
 */
using UnityEngine;
using System;

public struct NTS_NpcSkillAttributeSet
{
    public Int32 NTIdentityIDNpc;
    public byte SkillType;
    public byte AttributeID;
    public Boolean Value;
}
