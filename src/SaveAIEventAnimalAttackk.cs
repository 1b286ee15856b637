using System;

/// <summary>
/// Saved state of AIEventAnimalAttackk.
/// AIEventAnimalAttackk.Save fills it and AIEventAnimalAttackk.Load reads it back.
/// </summary>
[Serializable]
public class SaveAIEventAnimalAttackk : SaveAIEvent
{
	public int SaveAIControllerID;
}
