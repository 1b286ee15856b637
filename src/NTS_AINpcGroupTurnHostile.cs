/*
 * Holds a timestamp, the new AI player ID, a controller ID and a seed.
 */
using System;

public struct NTS_AINpcGroupTurnHostile
{
	public Int64 TimeStamp;

	public int AIPlayerIDNew;
	public int AIConrollerID;
	public int Seed;
}
