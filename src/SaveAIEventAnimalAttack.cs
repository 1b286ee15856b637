using System;

/// <summary>
/// Saved state of AIEventAnimalAttack.
/// AIEventAnimalAttack.Save fills it and AIEventAnimalAttack.Load reads it back.
/// </summary>
[Serializable]
public class SaveAIEventAnimalAttack : SaveAIEvent
{
	public int SaveAIControllerID;
}
