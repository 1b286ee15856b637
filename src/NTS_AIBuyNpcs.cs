/*
 * Holds both AI player IDs, the trader's controller ID, an assigner identity, a byte buy type, a
 * seed and the NPC identity IDs.
 */
using System;

public struct NTS_AIBuyNpcs
{
	public Int64 TimeStamp;

	public int AIPlayerIDYou;
	public int AIPlayerIDTrader;
	public int AIControllerIDTrader;
	public int NTIdentityIDAssigner;
	public byte Type; // (byte)AIController.BUYTYPE
	public int Seed;
	
	public int[] NTIdentityIDsNpc;
}
