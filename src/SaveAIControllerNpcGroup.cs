using System;

/// <summary>
/// Saved state of AIControllerNpcGroup.
/// AIControllerNpcGroup.Save fills it and AIControllerNpcGroup.Load reads it back.
/// </summary>
[Serializable]
public class SaveAIControllerNpcGroup : SaveAIControllerBase
{
	/// <summary>
	/// KeyThis of the container, or "null" for none.
	/// </summary>
	public string AINpcGroupCreateInfoContainer;
	/// <summary>
	/// -1 when the group was not made from an AINpcGroupCreateInfoContainer entry.
	/// </summary>
	public int AIInfoIndex = -1;
	/// <summary>
	/// -2 for none.
	/// </summary>
	public int AIPlayerThisID;
	/// <summary>
	/// -2 for none.
	/// </summary>
	public int AIPlayerTargetID;
	public int[] NTIdentityIdsCreatures;
	public int ItemIDNpc;
	public AIControllerNpcGroup.TYPE Type;
	public AIControllerNpcGroup.STATE State;
	public AIControllerNpcGroup.ATTACK_TYPE AttackType;
	public int EventID;
	public int CountTraders;
	public int CurrentSeed;
	public SaveAICEventTriggerController AICEventTriggerController;
	public SaveAICCreatureStateController AICCreatureStateController;
	public SaveAICLocationController AICLocationController;
}
