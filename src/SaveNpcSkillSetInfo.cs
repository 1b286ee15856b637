using System;

/// <summary>
/// Saved form of one NpcSkillSetInfo (a skill of the NpcInitInfo).
/// </summary>
[Serializable]
public class SaveNpcSkillSetInfo
{
	public int Value;
	public byte TalentLevel;
	public byte[] Types;
}
