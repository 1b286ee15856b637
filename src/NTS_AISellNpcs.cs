/*
 * Holds a timestamp, both AI player IDs, the trader's controller, a byte sell type and the NPC
 * identity IDs; unlike the buy struct, it has no seed or assigner.
 */
using System;

public struct NTS_AISellNpcs
{
	public Int64 TimeStamp;

	public int AIPlayerIDYou;
	public int AIPlayerIDTrader;
	public int AIControllerIDTrader;
	public byte Type; // (byte)AIController.SELLTYPE
	public int[] NTIdentityIDsNpc;
}
