/*
 * Holds a timestamp, a creature identity ID and its new terrain block identity ID.
 */
using System;

public struct NTS_CreatureChangePosition
{
	public Int64 TimeStamp;

	public int NTIdentityIDCreature;
	public int NTIdentityIDTerrainBlock; 
}
