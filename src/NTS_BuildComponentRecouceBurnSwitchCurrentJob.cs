/// <summary>
/// Pairs a component identity ID with the burn job ID to make current.
/// </summary>
public struct NTS_BuildComponentRecouceBurnSwitchCurrentJob
{
	public int NTIdentityIDBuildComponent;
	public int RecourceBurnJobID;
}
