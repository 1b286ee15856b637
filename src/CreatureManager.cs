/*
 * Chooses one of two inspector-assigned gender sprites. FEMALE gets the female sprite, and every
 * other gender value gets the male sprite.
 */
using UnityEngine;
public class CreatureManager : MonoBehaviour
{
	[SerializeField]
	private Sprite spriteGenderMale;

	[SerializeField]
	private Sprite spriteGenderFemale;

	public Sprite GetSpriteFromGender(Creature creature)
	{
		return this.GetSpriteFromGender(creature.CreatureControlInfo.Gender);
	}

	public Sprite GetSpriteFromGender(Creature.GENDER gender)
	{
		return (gender != Creature.GENDER.FEMALE) ? this.spriteGenderMale : this.spriteGenderFemale;
	}
}
