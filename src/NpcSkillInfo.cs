using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One skill of the colonists as ItemLoader reads it from the skill JSON and hands it to
/// NpcAttributeManager.LoadSkillInfo: its type, translated title and description, the icons for a
/// colonist that has it or not, the general attribute modifiers the skill gives (cause SKILL) and
/// the skill attributes a colonist can unlock in it (cause SKILL_ATT).
/// </summary>
public class NpcSkillInfo
{
    public NpcAttributeManager.SKILL_TYPE SkillType;

    public string Title;

    public string Description;

    public Sprite SpriteValid;

    public Sprite SpriteInValid;

    public List<NpcAttributeInfo> NpcAttributeInfos = new List<NpcAttributeInfo>();

    public List<NpcSkillInfoAttribute> NpcSkillInfoAttributes = new List<NpcSkillInfoAttribute>();

    /// <summary>
    /// The skill attribute with the given id, or null.
    /// </summary>
    public NpcSkillInfoAttribute GetNpcSkillInfoAttribute(byte id)
    {
        foreach (NpcSkillInfoAttribute npcSkillInfoAttribute in this.NpcSkillInfoAttributes)
        {
            if (npcSkillInfoAttribute.ID == id)
            {
                return npcSkillInfoAttribute;
            }
        }
        return null;
    }
}
