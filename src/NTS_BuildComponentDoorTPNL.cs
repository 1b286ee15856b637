/*
 * Pairs a component identity ID with an unsigned 32-bit TPNL value.
 */
using System;

public struct NTS_BuildComponentDoorTPNL
{
	public int NTIdentityIDBuildComponent;
	public UInt32 TPNL;
}
