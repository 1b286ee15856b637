/// <summary>
/// Keeps the messages about one npc in order (NTSequenzWaiterNpc links a waiting message to it).
/// Nothing in the game calls a member of it, so it holds none.
/// </summary>
public class NTSequenzedControllerNpc
{
}
