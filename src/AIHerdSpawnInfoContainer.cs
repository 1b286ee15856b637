/*
 * Abstract base for a keyed spawn entry tied to a creature item. Its constructor creates a fresh
 * AIEvolveInfo for each instance and zeroes StartBCMProductionsFactor.
 */
using UnityEngine;

public abstract partial class AIHerdSpawnInfoContainer
{
	public string KeyThis;
	public float SpawnValue;

	public ItemCreature ItemCreature;

	public AIEvolveInfo AIEvolveInfo;

	public float TimeCheckSpecialJob = 15f;

	public bool IsAnimalAttackPlantsEventMemeber;

	protected AIHerdSpawnInfoContainer()
	{
		AIEvolveInfo = new AIEvolveInfo();
		StartBCMProductionsFactor = new Vector2(0f, 0f);
	}
}
