/// <summary>
/// Trait side of a colonist's attributes (NpcAttributeController.NpcTraitController, reached from
/// any creature through Creature.TryGetNpcTraitController). The traits themselves come from the
/// ids in NpcAttributeController.TraitIDs; no caller asks this controller for more yet.
/// </summary>
public class NpcTraitController
{
	public NpcTraitController()
	{
	}
}
