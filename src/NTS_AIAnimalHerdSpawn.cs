/*
 * Holds a timestamp, seed, terrain block, rotation, creature item ID, and an info key with its
 * index for a herd spawn.
 */
using System;

public struct NTS_AIAnimalHerdSpawn
{
	public Int64 TimeStamp;

	public int Seed;
	public int NTIdentiyIDInitCLIENT;
	public int TerrainBlock;
	public BuildComponentBase.ROATATION_TYPE RotationType;
	public int ItemCreatureID;
	public int AIPlayerThis;

	public string AIInfoKey;
	public int AIInfoIndex;
}
