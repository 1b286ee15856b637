using System;
using System.Collections.Generic;

/// <summary>
/// Saved state of NpcQuestController.
/// NpcQuestController.Save fills it and NpcQuestController.Load reads it back.
/// </summary>
[Serializable]
public class SaveNpcQuestController
{
	public string QuestKey;
	public SaveNTTimerExpire NTTimerQuestAppect;
	public List<SaveNpcQuestOption> SaveNpcQuestOptions = new List<SaveNpcQuestOption>();
}
