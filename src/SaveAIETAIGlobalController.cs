using System;

/// <summary>
/// Saved state of AIETAIGlobalController.
/// AIETAIGlobalController.Save fills it and AIETAIGlobalController.Load reads it back. It is part of SaveAIEventTriggerManager.
/// </summary>
[Serializable]
public class SaveAIETAIGlobalController
{
	public long TimeStampNextAnimalGroup = -1;
	public long TimeStampNextAnimalPlantAttack = -1;
}
