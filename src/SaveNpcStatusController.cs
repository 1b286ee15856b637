using System;

/// <summary>
/// Saved state of a CreatureStatusController (health, damage, state, its progress controllers,
/// food and sleep). Animal and colonist status saves derive from it.
/// </summary>
[Serializable]
public class SaveNpcStatusController
{
	public StatusController.STATE State;
	public float MaxHealth;
	public float CurrentHealth;
	public long TimeStamp;
	public float DamageByInjury;
	public float DamageByDisease;
	public float DamageByPoisoning;
	public bool IsCaptive;
	public bool IsDecomposing;
	public NTS_StateUpdateNpcStatusSettings NTS_StateUpdateNpcStatusSettings;
	public SaveNTProgressController SaveNTProgressControllerConsume;
	public SaveNTProgressController SaveNTProgressControllerMedicate;
	public float FoodAchievedValue;
	public float SleepAchievedValue;
}
