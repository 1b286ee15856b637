/// <summary>
/// Holds four search flags for one turret component: NPCs and animals, each split into main and
/// hostile.
/// </summary>
public struct NTS_BuildComponentTurretSetState
{
	public int NTIdentityIDBuildComponent;
	public bool IsSearchNpcsMain;
	public bool IsSearchNpcsHostile;
	public bool IsSearchAnimalMain;
	public bool IsSearchAnimalsHostile;
}
