using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One attribute a colonist can unlock inside a skill (NpcSkillInfo.NpcSkillInfoAttributes): its id
/// within the skill, translated name and description, its place in the skill tree, the icons, the
/// skill level it needs (RequiredPoints), the ids of the attributes of the same skill that must be
/// unlocked first, and the modifiers it gives (cause SKILL_ATT). A colonist has it unlocked when
/// the id is in its NpcAttributeController.NpcSkill.Types.
/// </summary>
public class NpcSkillInfoAttribute
{
    public byte ID;

    public string Name;

    public string Description;

    public Vector2Int Position;

    public Sprite SpriteValid;

    public Sprite SpriteInValid;

    public int RequiredPoints;

    public byte[] RequiredNpcSkillInfos = new byte[0];

    public List<NpcAttributeInfo> NpcAttributeInfos = new List<NpcAttributeInfo>();
}
