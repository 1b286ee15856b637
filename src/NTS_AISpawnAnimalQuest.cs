/*
 * Matches the nest spawn's fields, with the key named AIAnimalaQuestKey instead of AINestKey, plus
 * a quest controller ID and a byte quest type.
 */
using System;

public struct NTS_AISpawnAnimalQuest
{
	public Int64 TimeStamp;

	public int AIPlayerIDThis;
	public int AIPlayerIDTarget;
	public int AIQuestControllerID;
	public int Seed;
	public int EquipmentPoints;
	public int NTIdentiyIDInitCLIENT;
	public int TerrainBlockStart;
	public int TerrainBlockTarget;
	public BuildComponentBase.ROATATION_TYPE RotationType;
	public string AIAnimalaQuestKey;
	public int AIInfoIndex;
	public int DifficultyLevel;
	public byte Type; // AIController.QUESTSTRATETYPEID
}
