using System;

/// <summary>
/// Saved state of NpcQuestOption.
/// NpcQuestOption.Save fills it and NpcQuestOption.Load reads it back.
/// </summary>
[Serializable]
public class SaveNpcQuestOption
{
	public int AIQuestControllerID;
}
