/*
 * Batches per-component sprinkler byte types under one shared timestamp; the inner struct has no
 * timestamp of its own.
 */
using System;

public struct NTS_BuildComponentSprinklerUpdate
{
	public int NTIdentityIDBuildComponent;
	public byte Type; // AIBuildComponentSprinkler.TYPEID
}

public struct NTS_BuildComponentSprinklerUpdates
{
	public Int64 TimeStamp;

	public NTS_BuildComponentSprinklerUpdate[] NTS_BuildComponentSprinklerUpdate;
}
