/*
 * Holds a timestamp, this and target players, a seed, equipment points, a client init identity,
 * start and target terrain blocks, and a nest key with its info index. It also carries difficulty,
 * a byte defend type and object identity IDs.
 */
using System;

public struct NTS_AISpawnAnimalDefend
{
	public Int64 TimeStamp;

	public int AIPlayerIDThis;
	public int AIPlayerIDTarget;
	public int Seed;
	public int EquipmentPoints;
	public int NTIdentiyIDInitCLIENT;
	public int TerrainBlockStart;
	public int TerrainBlockTarget;
	public string AINestKey;
	public int AIInfoIndex;
	public int DifficultyLevel;
	public byte Type; // AIController.DEFENDSTRATETYPEID
	public int[] NTIdentityIDSObjects;
}
