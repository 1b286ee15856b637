using System;

/// <summary>
/// Saved state of CreatureControlInfo.
/// CreatureControlInfo.Save fills it and CreatureControlInfo.Load reads it back.
/// </summary>
[Serializable]
public class SaveCreatureControlInfo
{
	public string FirstName;
	public string LastName;
	public Creature.GENDER Gender;
}
