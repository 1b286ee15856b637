/*
 * Holds a timestamp, client init identity, this and target AI players, an attack key with its info
 * index, and byte state, prepare and attack types. It also carries difficulty, a seed and a nested
 * AIIS record.
 */
using System;

public struct NTS_AISpawnAnimalAttack
{
	public Int64 TimeStamp;

	public int NTIdentiyIDInitCLIENT;
	public int AIPlayerIDThis;
	public int AIPlayerIDTarget;
	public string AIAnimalAttackKey;
	public int AIInfoIndex;
	public byte StateType; // AIController.STATETYPE_ID
	public byte PrepareType; // AIController.ATTACKPREPARETYPE
	public byte AttackType; // AIController.ATTACKTYPE
	public int DifficultyLevel;
	public int Seed;
	public NTS_AIIS NTS_AIIS; // position strategy
}
