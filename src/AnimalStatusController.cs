/// <summary>
/// Status controller for an animal. Init casts the referenced object to Animal, so it must receive
/// one, and the terrain-block and jump queries forward to that animal. Each status update sends
/// health to the animal's UI panel only when CurrentHealth differs from the last value sent. The
/// last value starts at -1, which forces the first update to send. Save writes the base state into
/// an animal-specific save object.
/// </summary>
public class AnimalStatusController : CreatureStatusController
{
	public AnimalStatusController()
	{
	}

	public Animal Animal { get; private set; }

	public override void Init(object referencedObject, long timeStamp)
	{
		base.Init(referencedObject, timeStamp);
		this.Animal = (Animal)referencedObject;
	}

	public override void UpdateStatusController()
	{
		base.UpdateStatusController();
		if (this.Animal.UIIconHealthPanelScript != null && this.lastHealthUICheck != this.CurrentHealth)
		{
			this.lastHealthUICheck = this.CurrentHealth;
			this.Animal.UIIconHealthPanelScript.SetHealth(base.GetHealthValue01());
		}
	}

	public override TerrainBlock GetTerrainBlockOfStatusController()
	{
		return this.Animal.AnimalMoveController.GetCurrentTerrainBlock();
	}

	public void Load(SaveNpcStatusController save)
	{
		base.Load(save);
	}

	public SaveAnimalStatusController Save()
	{
		SaveAnimalStatusController saveAnimalStatusController = new SaveAnimalStatusController();
		base.Save(saveAnimalStatusController);
		return saveAnimalStatusController;
	}

	public override bool IsInActiveJump()
	{
		return this.Animal.CreatureStaticPositionController.IsInActiveJump();
	}

	public override bool IsInJump()
	{
		return this.Animal.CreatureStaticPositionController.IsInJump();
	}

	private float lastHealthUICheck = -1f;
}
