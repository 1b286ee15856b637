using System;

/// <summary>
/// Saved state of CreatureJobInteract.
/// CreatureJobInteract.Save fills it and CreatureJobInteract.Load reads it back.
/// </summary>
[Serializable]
public class SaveCreatureJobInteract : SaveJobBase
{
	public CreatureJobInteract.PROGESSSTATE ProgressState;
	public CreatureJobInteract.TYPE Type;
	public CreatureJobInteract.SUB_TYPE SubType;
	public int InteractObject;
	public SaveCombatHuntController SaveCombatHuntController;
	public int EventID;
	public bool IsInteractor;
	public int BuildComponentInteractionID;
}
