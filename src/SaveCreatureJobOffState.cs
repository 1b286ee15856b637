using System;

/// <summary>
/// Saved state of CreatureJobOffState.
/// CreatureJobOffState.Save fills it and CreatureJobOffState.Load reads it back.
/// </summary>
[Serializable]
public class SaveCreatureJobOffState : SaveJobBase
{
	public CreatureJobOffState.PROGESSSTATE ProgressState;
	public CreatureJobOffState.TYPE Type;
	public int BuildComponentBedID;
	public int SlotIndex;
}
