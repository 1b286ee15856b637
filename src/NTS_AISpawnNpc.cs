/*
 * Holds a timestamp, AI player, seed, client init identity, start and target terrain blocks, and a
 * byte strategy type.
 */
using System;

public struct NTS_AISpawnNpc
{
	public Int64 TimeStamp;

	public int AIPlayerID;
	public int Seed;
	public int NTIdentiyIDInitCLIENT;
	public int TerrainBlockStart;
	public int TerrainBlockTarget;
	public byte Type; // AIController.STRATETYPEID_NPC
}
