using System;

/// <summary>
/// Saved state of AIEventAnimalDefend.
/// AIEventAnimalDefend.Save fills it and AIEventAnimalDefend.Load reads it back.
/// </summary>
[Serializable]
public class SaveAIEventAnimalDefend : SaveAIEvent
{
	public AIEventAnimalDefend.TYPE Type;
	public int SaveAIControllerID;
}
