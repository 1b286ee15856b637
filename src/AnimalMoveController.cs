/// <summary>
/// Animal movement controller that adds nothing to the MoveController base.
/// </summary>
public class AnimalMoveController : MoveController
{
	public AnimalMoveController()
	{
	}
}
