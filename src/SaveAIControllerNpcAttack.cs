using System;
using System.Collections.Generic;

/// <summary>
/// Saved state of AIControllerNpcAttack.
/// AIControllerNpcAttack.Save fills it and AIControllerNpcAttack.Load reads it back.
/// </summary>
[Serializable]
public class SaveAIControllerNpcAttack : SaveAIControllerBase
{
	/// <summary>
	/// -2 for none.
	/// </summary>
	public int AIPlayerThisID;
	/// <summary>
	/// -2 for none.
	/// </summary>
	public int AIPlayerTargetID;
	/// <summary>
	/// KeyThis of the container, or "null" for none.
	/// </summary>
	public string AINpcGroupCreateInfoContainer;
	public int AIInfoIndex;
	/// <summary>
	/// -1 for none.
	/// </summary>
	public int ItemIDNpc;
	public AIControllerNpcAttack.PREPARE_TYPE PrepareType;
	public AIControllerNpcAttack.ATTACK_TYPE AttackType;
	public AIControllerNpcAttack.ATTACK_IMMO_TYPE AttackImmoType;
	public int[] NTIdentityIdsCreatures;
	public int TerrainBlockTarget;
	public float ObjectiveDestructionMaxPoints;
	public float ObjectiveDestructionPoints;
	public bool IsAttacking;
	public bool IsLeaving;
	public bool IsEventTriggered;
	public bool IsEventOverFailed;
	public bool IsEventOverSuccess;
	public SaveAICEventTriggerController AICEventTriggerController;
	public SaveAICCreatureStateController AICCreatureStateController;
	public List<int> NTIdentityIdsBuildComponentsTarget = new List<int>();
}
