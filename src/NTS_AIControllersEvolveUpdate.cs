/*
 * Holds a timestamp, an AI controller ID, a seed and an AI info index.
 */
using System;

public struct NTS_AIControllersEvolveUpdate
{
	public Int64 TimeStamp;

	public int AIConrollerID;
	public int Seed;
	public int AIInfoIndex;
}
