/*
 * Holds a timestamp, creature item ID, seed, client init identity, terrain block and controller
 * ID.
 */
using System;

public struct NTS_AISpawnAnimal
{
	public Int64 TimeStamp;

	public int ItemCreatureID;
	public int Seed;
	public int NTIdentiyIDInitCLIENT;
	public int TerrainBlock;
	public int AIControllerID;
}
