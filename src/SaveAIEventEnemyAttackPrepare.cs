using System;

/// <summary>
/// Saved state of AIEventEnemyAttackPrepare.
/// AIEventEnemyAttackPrepare.Save fills it and AIEventEnemyAttackPrepare.Load reads it back.
/// </summary>
[Serializable]
public class SaveAIEventEnemyAttackPrepare : SaveAIEvent
{
	public int SaveAIControllerID;
}
