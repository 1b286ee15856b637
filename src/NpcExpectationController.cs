/// <summary>
/// Expectation side of a colonist's attributes (NpcAttributeController.NpcExpectationController,
/// reached from any creature through Creature.TryGetNpcExpectationController). No caller asks
/// this controller for more yet.
/// </summary>
public class NpcExpectationController
{
	public NpcExpectationController()
	{
	}
}
