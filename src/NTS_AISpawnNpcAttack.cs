/*
 * Holds a timestamp, three byte attack settings, this and target players, a seed, equipment and
 * siege points, a client init identity, terrain blocks, a creature item, an info container key
 * with its index, and a destruction point cap.
 */
using System;

public struct NTS_AISpawnNpcAttack
{
	public Int64 TimeStamp;

	public byte PrepareType; // AIController.ATTACKPREPARETYPE
	public byte AttackType; // AIController.ATTACKTYPE
	public byte AttackImmoType; // AIController.ATTACKIMMOTYPE
	public int AIPlayerIDThis;
	public int AIPlayerIDTarget;
	public int Seed;

	public int EquipmentPoints;
	public int SiegePoints;
	public int NTIdentiyIDInitCLIENT;
	public int TerrainBlockStart;
	public int TerrainBlockTarget;
	public int ItemCreatureID;
	public string AIInfoContainerKey;
	public int AIInfoIndex;
	/// <summary>
	/// Equipment points and start and target terrain blocks appear both as fields here and inside
	/// this nested AIIS record.
	/// </summary>
	public NTS_AIIS NTS_AIIS;
	public float ObjectiveDestructionMaxPoints;
}
