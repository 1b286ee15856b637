/// <summary>
/// Pairs a component identity ID with whether it is connected to the power system.
/// </summary>
public struct NTS_BuildComponentLightningProtectorSetState
{
	public int NTIdentityIDBuildComponent;
	public bool IsConnectedWithPowerSystem;
}
