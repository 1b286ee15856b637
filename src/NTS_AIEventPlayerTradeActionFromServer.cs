/*
 * Has every field of the client-side trade action, plus a timestamp, the requesting AI player and
 * an int invalid flag.
 */
using System;

public struct NTS_AIEventPlayerTradeActionFromServer
{
	public int ID;
	public int IDDeleteCounterOffer;
	public Int64 TimeStamp;

	public int AIPlayerIDRequest;
	public int AIPlayerIDOffer;
	public int AIPlayerIDReceive;
	public int CurrencyCount;
	public int IsInvalid;
	public float CurrencyFactor;

	public byte ExecuteType;

	public NTS_ItemCountInfo[] NTS_ItemCountInfos;
}
