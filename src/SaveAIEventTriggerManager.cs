using System;
using System.Collections.Generic;

/// <summary>
/// Saved state of AIEventTriggerManager.
/// AIEventTriggerManager.Save fills it and AIEventTriggerManager.Load reads it back.
/// </summary>
[Serializable]
public class SaveAIEventTriggerManager
{
	public SaveAIETLightingstrikeController SaveAIETLightingstrikeController;
	public SaveAIETAIGlobalController SaveAIETAIGlobalController;
	public List<SaveAIETAIPlayerController> SaveAIETAIPlayerControllers = new List<SaveAIETAIPlayerController>();
}
