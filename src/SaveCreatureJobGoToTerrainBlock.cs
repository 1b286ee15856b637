using System;

/// <summary>
/// Saved state of CreatureJobGoToTerrainBlock.
/// CreatureJobGoToTerrainBlock.Save fills it and CreatureJobGoToTerrainBlock.Load reads it back.
/// </summary>
[Serializable]
public class SaveCreatureJobGoToTerrainBlock : SaveJobBase
{
	public CreatureJobGoToTerrainBlock.PROGESSSTATE ProgressState;
	public SaveNTTimerCoolDown NTTimerCD;
	public float WaitTime;
	public byte Type;
	public byte JobType;
}
