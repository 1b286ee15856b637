/*
 * Holds a timestamp, two NPC IDs, a seed and a byte partner type.
 */
using System;

public struct NTS_AIRSManagerNpcRelationShipPartner
{
	public Int64 TimeStamp;

	public int NpcID0;
	public int NpcID1;
	public int Seed;

	public byte Type; // AIRSManagerNpc.SETPARTNERTYPE_ID
}
