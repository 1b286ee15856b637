/// <summary>
/// Pairs a build component identity ID with the chosen ammo ID.
/// </summary>
public struct NTS_BuildComponentArtilleryChangeAmmo
{
	public int NTIdentityIDBuildComponent;
	public int AmmoID;
}
