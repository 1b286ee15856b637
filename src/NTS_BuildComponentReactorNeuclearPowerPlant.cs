/*
 * Six timestamped structs, each naming one or two reactor components by identity ID, carry
 * connection, state, core, fuel rod and sync values.
 */
using System;

public struct NTS_BuildComponentReactorComponentConnect
{
	public Int64 TimeStamp;

	public int NTIdentityIDBuildComponent0;
	public int NTIdentityIDBuildComponent1;
}

/// <summary>
/// Holds a generation index plus cooling and alarm flags for one component.
/// </summary>
public struct NTS_BuildComponentReactorComponentSetStateUpdate
{
	public Int64 TimeStamp;

	public int NTIdentityIDBuildComponent;
	public int GenerationIndex;
	public bool IsCoolingOn;
	public bool IsAlarmOn;
}

/// <summary>
/// Holds on, cooling and alarm flags together with the current temperature.
/// </summary>
public struct NTS_BuildComponentReactorCoreUpdate
{
	public Int64 TimeStamp;

	public int NTIdentityIDBuildComponent;
	public bool IsOn;
	public bool IsCoolingOn;
	public bool IsAlarmOn;
	public float TemperatureCurrent;
}

/// <summary>
/// Holds a fuel rod item unit and a done flag.
/// </summary>
public struct NTS_BuildComponentReactorFuelRodUpdate
{
	public Int64 TimeStamp;

	public int NTIdentityIDBuildComponent;
	public NTS_ItemUnitResource NTS_ItemUnitResource;
	public bool IsDone;
}

/// <summary>
/// The state is typed as the ReactorStateController enum itself, not cast to a byte or int as in
/// the other structs.
/// </summary>
public struct NTS_BuildComponentReactorReactorStateUpdate
{
	public Int64 TimeStamp;

	public int NTIdentityIDBuildComponent;
	public ReactorStateController.STATE State;
	public bool IsPreExplosion;
	public bool IsChangeFuelRod;
	public NTS_ItemUnitResource NTS_ItemUnitResource;
}

/// <summary>
/// Carries only the current temperature and fuel rod status, as floats.
/// </summary>
public struct NTS_BuildComponentReactorSyncUpdate
{
	public Int64 TimeStamp;

	public int NTIdentityIDBuildComponent;
	public float TemperatureCurrent;
	public float FuelRodStatusCurrent;
}
