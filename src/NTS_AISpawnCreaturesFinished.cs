/// <summary>
/// Holds only the identity IDs of creatures whose spawn finished; a default instance leaves the
/// array null.
/// </summary>
public struct NTS_AISpawnCreaturesFinished
{	
	public int[] NTIdentityIds;
}
