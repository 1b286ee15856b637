using System;
using System.Collections.Generic;

/// <summary>
/// Saved state of AICEventTriggerController. The damage dealers and kills are dictionaries in
/// the controller and are stored here as parallel lists of owner ids and values.
/// </summary>
[Serializable]
public class SaveAICEventTriggerController
{
	public float MaxHealth;
	public float DeadDamage;
	public float DealedDamage;
	public AICEventTriggerController.AICEventTriggerTurnTo AICEventTriggerTurnTo;
	public List<AICEventTriggerController.AICEventTriggerOption> Options = new List<AICEventTriggerController.AICEventTriggerOption>();
	public List<int> DamageDealerIDs = new List<int>();
	public List<float> DamageDealerValues = new List<float>();
	public List<int> KillIDs = new List<int>();
	public List<int> KillCounts = new List<int>();
}
