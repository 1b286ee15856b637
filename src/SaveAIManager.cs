using System;
using System.Collections.Generic;

/// <summary>
/// Part of SaveData for the AI: the next AI controller id, the saves of the AI managers, the npc
/// groups and the running AI events of each kind. AIMainManager fills it and hands it back through
/// LoadBeforeBuildComponentCreation and, once the creatures exist, LoadAfterCreatures.
/// </summary>
[Serializable]
public class SaveAIManager
{
	public int AIControllerIDNext;
	public SaveAIDifficultyManager SaveAIDifficultyManager;
	public SaveAITradeManager SaveAITradeManager;
	public SaveAIEventTriggerManager SaveAIEventTriggerManager;
	public SaveAIRadioMessageManager SaveAIRadioMessageManager;
	public SaveAINpcManager SaveAINpcManager = new SaveAINpcManager();
	public List<SaveAIEventColonistRequest> SaveAIEventColonistRequests = new List<SaveAIEventColonistRequest>();
	public List<SaveAIEventEnemyAttackPrepare> SaveAIEventEnemyAttackPrepares = new List<SaveAIEventEnemyAttackPrepare>();
	public List<SaveAIEventDefault> SaveAIEventDefaults = new List<SaveAIEventDefault>();
	public List<SaveAIEventGameOver> SaveAIEventGameOvers = new List<SaveAIEventGameOver>();
	public List<SaveAIEventLightingStrike> SaveAIEventLightingStrikes = new List<SaveAIEventLightingStrike>();
}
