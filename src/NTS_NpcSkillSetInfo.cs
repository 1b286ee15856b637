/*
 * Value struct with an Int32 value, a talent-level byte and a byte array of types that is null by
 * default.
 */
using System;
using UnityEngine;

public struct NTS_NpcSkillSetInfo
{
    public Int32 Value;
    public byte TalentLevel;
    public byte[] Types;
}
