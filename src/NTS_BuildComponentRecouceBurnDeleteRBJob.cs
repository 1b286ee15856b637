/// <summary>
/// Pairs a component identity ID with the burn job ID to delete.
/// </summary>
public struct NTS_BuildComponentRecouceBurnDeleteRBJob
{
	public int NTIdentityIDBuildComponent;
	public int RecourceBurnJobID;
}
