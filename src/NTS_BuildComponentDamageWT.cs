/// <summary>
/// Pairs an object identity ID with its current health as a float.
/// </summary>
public struct NTS_BuildComponentDamageWT
{
	public int NTIdentityIDObject;
	public float CurrentHealth;
}
