using System;

/// <summary>
/// Saved animal. NpcManager.LoadAnimal creates the animal again from the item id, the block the
/// move controller stood on and the saved status, then gives it back its identity.
/// </summary>
[Serializable]
public class SaveAnimal
{
	public int ItemID;
	public SaveAnimalStatusController SaveAnimalStatusController;
	public SaveNpcMoveController SaveNpcMoveController;
	public SaveNTIdentity SaveNTIdentity;
	public int AIControllerIDAfterDied;
}
