using System;
using System.Collections.Generic;

/// <summary>
/// Saved state of AITradeManager.
/// AITradeManager.Save fills it and AITradeManager.Load reads it back.
/// </summary>
[Serializable]
public class SaveAITradeManager
{
	public int AITRADE_PLAYER_ID;
	public List<SaveAITradeInfluence> SaveAITradeInfluences = new List<SaveAITradeInfluence>();
	public List<SaveAIPlayerMPTradeInfo> SaveAIPlayerMPTradeInfos = new List<SaveAIPlayerMPTradeInfo>();

	/// <summary>
	/// Saved form of an AITradeInfluence.
	/// </summary>
	[Serializable]
	public class SaveAITradeInfluence
	{
		public int AIPlayerID;
		public long TimeStampStart;
		public long TimeStampEnd;
		public float Influence;
		public AITradeInfluence.TYPE Type;
	}
}
