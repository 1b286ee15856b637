/*
 * Holds a timestamp, this and target players, a byte strategy type, a seed, a client init
 * identity, start and target terrain blocks, a creature item ID and an item event ID.
 */
using System;

public struct NTS_AISpawnNpcGroup
{
	public Int64 TimeStamp;

	public int AIPlayerIDThis;
	public int AIPlayerIDTarget;
	public byte Type; // AIController.STRATETYPEID_NPCGROUP
	public int Seed;
	public int NTIdentiyIDInitCLIENT;
	public int TerrainBlockStart;
	public int TerrainBlockTarget;
	public int ItemCreatureID;
	public int ItemEventID;
}
