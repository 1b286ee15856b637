/// <summary>
/// Holds a trade ID, a counter-offer ID to delete, the offering and receiving players, a currency
/// count and factor, a byte execute type and item counts.
/// </summary>
public struct NTS_AIEventPlayerTradeActionFromClient
{
	public int ID;
	public int IDDeleteCounterOffer;

	public int AIPlayerIDOffer;
	public int AIPlayerIDReceive;
	public int CurrencyCount;
	public float CurrencyFactor;

	public byte ExecuteType;

	public NTS_ItemCountInfo[] NTS_ItemCountInfos;
}
