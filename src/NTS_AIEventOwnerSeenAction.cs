/// <summary>
/// Pairs an event ID with a flag for whether it was seen.
/// </summary>
public struct NTS_AIEventOwnerSeenAction
{
	public int EventID;
	public bool IsSeen;
}
