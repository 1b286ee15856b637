/*
 * Holds a timestamp, a controller ID and its current destruction points.
 */
using System;

public struct NTS_AINpcAttackUpdate
{
	public Int64 TimeStamp;

	public int AIConrollerID;
	public float CurrentDestruytionPoints;
}
