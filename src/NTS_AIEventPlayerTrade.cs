/*
 * Holds an event ID, timestamp, byte type, owner ID, the offering and receiving AI players, and a
 * trade ID.
 */
using System;

public struct NTS_AIEventPlayerTrade
{
	public int EventID;
	public Int64 TimeStamp;

	public byte Type; // PlayerEventTypeID
	public int OwnerID;

	public int AIPlayerIDOffer;
	public int AIPlayerIDReceive;
	public int AIPlayerTradeID;
}
