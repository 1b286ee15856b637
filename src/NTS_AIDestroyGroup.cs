/*
 * Holds only a timestamp and the ID of the AI controller concerned.
 */
using System;

public struct NTS_AIDestroyGroup
{
	public Int64 TimeStamp;

	public int AIConrollerID;
}
