/*
 * Holds a creature's display name, gender and sprite. Only the names and gender are saved, and a
 * creature item's title takes precedence over the saved names on load.
 */
using System;
using UnityEngine;
[Serializable]
public class CreatureControlInfo
{
	public string FirstName = "Name";

	public string LastName = string.Empty;

	public Creature.GENDER Gender;

	public Sprite Sprite;

	public string GetFullName()
	{
		// With an empty LastName this returns the first name followed by a trailing space, such as
		// "Name ".
		return this.FirstName + " " + this.LastName;
	}

	public SaveCreatureControlInfo Save()
	{
		return new SaveCreatureControlInfo
		{
			FirstName = this.FirstName,
			LastName = this.LastName,
			Gender = this.Gender
		};
	}

	public void Load(SaveCreatureControlInfo save, ItemCreature item)
	{
		// When an item is given, the saved names are ignored and the last name is cleared. The
		// gender always comes from the save.
		if (item != null)
		{
			this.FirstName = item.PSIItem.Title;
			this.LastName = string.Empty;
		}
		else
		{
			this.FirstName = save.FirstName;
			this.LastName = save.LastName;
		}
		this.Gender = save.Gender;
	}
}
