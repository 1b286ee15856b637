using System;

/// <summary>
/// Saved state of AIEventColonistRequest.
/// AIEventColonistRequest.Save fills it and AIEventColonistRequest.Load reads it back.
/// </summary>
[Serializable]
public class SaveAIEventColonistRequest : SaveAIEvent
{
	public AIEventColonistRequest.TYPE Type;
	public int SaveAIControllerID;
}
