/*
 * Holds a timestamp, a component identity ID, a card game ID and an int invalid flag.
 */
using System;

public struct NTS_BuildComponentEntertainmentUpdateAny
{
	public Int64 TimeStamp;

	public int NTIdentityIDBuildComponent;
	public int CardGameID;
	public int IsInvalid;
}
