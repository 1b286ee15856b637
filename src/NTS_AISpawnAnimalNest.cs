/*
 * Holds a timestamp, this and target players, a seed, equipment points, a client init identity,
 * start and target terrain blocks, a rotation, a nest key with its info index, and difficulty.
 */
using System;

public struct NTS_AISpawnAnimalNest
{
	public Int64 TimeStamp;

	public int AIPlayerIDThis;
	public int AIPlayerIDTarget;
	public int Seed;
	public int EquipmentPoints;
	public int NTIdentiyIDInitCLIENT;
	public int TerrainBlockStart;
	public int TerrainBlockTarget;
	public BuildComponentBase.ROATATION_TYPE RotationType;
	public string AINestKey;
	public int AIInfoIndex;
	public int DifficultyLevel;
}
