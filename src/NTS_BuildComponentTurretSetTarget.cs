/*
 * Holds a timestamp, the turret component ID, the target identity ID and a seed.
 */
using System;

public struct NTS_BuildComponentTurretSetTarget
{
	public Int64 TimeStamp;

	public int NTIdentityIDBuildComponent;
	public int NTIdentityIDTarget;
	public int Seed; // AIController.IsChanceFlamethrowerNextTarget()
}
