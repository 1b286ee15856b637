/*
 * Holds a timestamp, a component identity ID, a count and a reset flag.
 */
using System;

public struct NTS_BuildComponentDeepDrillingChangeItemCount
{
	public Int64 TimeStamp;
	public int NTIdentityIDBuildComponent;
	public int Count;
	public bool IsResetDeepDrillingController;
}
