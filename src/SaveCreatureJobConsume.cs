using System;

/// <summary>
/// Saved state of CreatureJobConsume.
/// CreatureJobConsume.Save fills it and CreatureJobConsume.Load reads it back.
/// </summary>
[Serializable]
public class SaveCreatureJobConsume : SaveJobBase
{
	public CreatureJobConsume.PROGESSSTATE ProgressState;
	public SaveItemContainerCollector SaveItemContainerCollector;
	public byte Type;
	public byte JobType;
	public CreatureJobConsume.CHECK_TYPE CheckType;
	public int ItemConsumableID;
	public int BuildComponentID;
	public int SlotIndex;
}
