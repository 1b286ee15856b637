using System;

/// <summary>
/// Saved colonist or NPC. NpcManager.LoadNpc rebuilds it from its init info and gives it back its
/// identity.
/// </summary>
[Serializable]
public class SaveNpc
{
	public SaveNpcInitInfo SaveNpcInitInfo;
	public SaveNTIdentity SaveNTIdentity;
	public int AIControllerIDAfterDied;
	public SaveNpcMoveController SaveNpcMoveController;
	public SaveNpcStatusController SaveNpcStatusController;
	public SaveNpcJobController SaveNpcJobController;
}
