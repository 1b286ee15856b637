/*
 * Holds an AI player, start and end timestamps, a byte influence type and a float influence.
 */
using System;

public struct NTS_AITradeInfluence
{
	public int AIPlayerID;

	public Int64 TimeStampStart;
	public Int64 TimeStampEnd;

	public byte Type; // TRADEINFLUENCETYPEID
	public float Influence;
}
