/*
 * Abstract base for herd spawn settings. Field initializers give a tech key and two integer
 * ranges. The constructor fills the Vector2 wait-time pairs and creates a fresh attack-event
 * settings object, so each instance owns its own rather than sharing one.
 */
using UnityEngine;

public abstract partial class AIHerdSpawnInfo
{
	public string AITechKey = "start";

	public Vector2Int RangeAlpha = new Vector2Int(10, 20);

	public Vector2Int RangeBetas = new Vector2Int(2, 5);

	public AIAnimalHerdAttackEventInfo AIAnimalHerdAttackEventInfo;

	protected AIHerdSpawnInfo()
	{
		RespawnTime = new Vector2(10000f, 10000f);
		WaitTimeJobAttack = new Vector2(30f, 40f);
		WaitTimeJobDefend = new Vector2(10f, 20f);
		WaitTimeJobJump = new Vector2(120f, 240f);
		WaitTimeJobJumpDefend = new Vector2(120f, 240f);
		WaitTimeJobJumpAttack = new Vector2(20f, 40f);
		AIAnimalHerdAttackEventInfo = new AIAnimalHerdAttackEventInfo();
	}
}
