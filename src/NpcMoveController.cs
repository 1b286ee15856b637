/// <summary>
/// Adds nothing to MoveController; NPCs use its behaviour unchanged.
/// </summary>
public class NpcMoveController : MoveController
{
	public NpcMoveController()
	{
	}
}
