using System;
using System.Collections.Generic;

/// <summary>
/// Part of SaveData for the creatures: the colonists and the animals, each with its identity, the
/// block it stands on and its status (SaveFunctions fills it, LoadFunctions makes them again).
/// </summary>
[Serializable]
public class SaveCreatures
{
	public List<SaveNpc> SaveNpcs = new List<SaveNpc>();
	public List<SaveAnimal> SaveAnimals = new List<SaveAnimal>();
}
