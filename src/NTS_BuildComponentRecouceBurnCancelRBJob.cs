/// <summary>
/// Pairs a component identity ID with the burn job ID to cancel.
/// </summary>
public struct NTS_BuildComponentRecouceBurnCancelRBJob
{
	public int NTIdentityIDBuildComponent;
	public int RecourceBurnJobID;
}
