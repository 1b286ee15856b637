/*
 * Default spawn settings that add a unit cap and a start range of 4 to 6.
 */
using UnityEngine;

public class AIHerdSpawnInfoDefault : AIHerdSpawnInfo
{
	public int MaxUnits;

	public Vector2Int SpawnRangeStart = new Vector2Int(4, 6);
}
