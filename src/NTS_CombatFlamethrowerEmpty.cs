/// <summary>
/// Holds only the identity ID of the NPC concerned.
/// </summary>
public struct NTS_CombatFlamethrowerEmpty
{
	public int NTIdentityNpc;	
}
