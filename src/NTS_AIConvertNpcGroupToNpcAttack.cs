/*
 * Holds a timestamp and an NPC group's controller ID. It also carries three byte-coded attack
 * settings, the turn-to and target AI player IDs, a seed, a client init identity, a target terrain
 * block and a float cap on destruction points.
 */
using System;
using UnityEngine;

public struct NTS_AIConvertNpcGroupToNpcAttack
{
	public Int64 TimeStamp;

	public int AIControllerIDNpcGroup;
	public byte PrepareType; // AIController.ATTACKPREPARETYPE
	public byte AttackType; // AIController.ATTACKTYPE
	public byte AttackImmoType; // AIController.ATTACKIMMOTYPE
	public int AIPlayerIDTurnTo;
	public int AIPlayerIDTarget;
	public int Seed;
	public int NTIdentiyIDInitCLIENT;
	public int TerrainBlockTarget;
	public float ObjectiveDestructionMaxPoints;
}
