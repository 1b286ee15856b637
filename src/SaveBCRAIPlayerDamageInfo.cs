using System;
using System.Collections.Generic;

/// <summary>
/// Saved state of BCRAIPlayerDamageInfo.
/// BCRAIPlayerDamageInfo.Save fills it and BCRAIPlayerDamageInfo.Load reads it back.
/// </summary>
[Serializable]
public class SaveBCRAIPlayerDamageInfo
{
	public List<SaveAIPlayerDamageInfo> AIPlayerDamageInfos = new List<SaveAIPlayerDamageInfo>();

	/// <summary>
	/// Damage dealt by one AI player.
	/// </summary>
	[Serializable]
	public class SaveAIPlayerDamageInfo
	{
		public int AIPlayerID;
		public float Damage;
	}
}
