using System;

/// <summary>
/// Part of SaveData for the AI: the next AI controller id and the saves of the AI managers.
/// AIMainManager fills it and hands it back through LoadBeforeBuildComponentCreation.
/// </summary>
[Serializable]
public class SaveAIManager
{
	public int AIControllerIDNext;
	public SaveAIDifficultyManager SaveAIDifficultyManager;
	public SaveAITradeManager SaveAITradeManager;
	public SaveAIEventTriggerManager SaveAIEventTriggerManager;
	public SaveAIRadioMessageManager SaveAIRadioMessageManager;
}
