using System;

/// <summary>
/// One player stored in the save head: name and owner id (IndividualPlayerID is no longer used).
/// </summary>
[Serializable]
public class SaveNTPlayers
{
	public string Name;
	/// <summary>
	/// No longer used; written as 0.
	/// </summary>
	public int IndividualPlayerID;
	public int OwnerID;
}
