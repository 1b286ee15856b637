/*
 * Holds a timestamp, seed, client init identity, terrain block, creature item, end rotation,
 * controller, nest component identity, slot index and a direct-spawn flag.
 */
using System;

public struct NTS_AISpawnAnimalForNest
{
	public Int64 TimeStamp;

	public int Seed;
	public int NTIdentiyIDInitCLIENT;
	public int TerrainBlock;
	public int ItemCreatureID;
	public float EndRotation;
	public int AIControllerID;
	public int NTIdentiyIDBuildComponentNest;
	public int SlotIndex;
	public bool IsDirectSpawn;
}
