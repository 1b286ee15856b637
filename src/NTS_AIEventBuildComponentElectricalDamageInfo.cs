/// <summary>
/// Holds one component's ID with its current health, overpowered time and battery value.
/// </summary>
public struct NTS_AIEventBuildComponentElectricalDamageInfo
{
	public int NTID;
	public float CurrentHealth;
	public float OverpoweredTime;
	public float BatteryValue;
}
