using System;
using System.Collections.Generic;

/// <summary>
/// Saved statistics of one AI player or player, written to its own statistic file. Comment is a
/// warning written at the top of that file.
/// </summary>
[Serializable]
public class SaveAIPlayerStatistic
{
	public List<SaveCreatureStatistic> SaveCreatureStatistics = new List<SaveCreatureStatistic>();
	public List<SaveTerrainTreeStatistic> SaveTerrainTreeStatistics = new List<SaveTerrainTreeStatistic>();
	public List<SaveTerrainPlantStatistic> SaveTerrainPlantStatistics = new List<SaveTerrainPlantStatistic>();
	public List<SaveItemTradeStatistic> SaveItemTradeStatistics = new List<SaveItemTradeStatistic>();
	public SaveOtherStatistic SaveOtherStatistics;
	/// <summary>
	/// Warning text placed at the top of the statistic file.
	/// </summary>
	public string Comment;
	public int AIPlayerID;

	/// <summary>
	/// Kills and butcherings of one creature item.
	/// </summary>
	[Serializable]
	public class SaveCreatureStatistic
	{
		public int ItemID;
		public int ButcheredCount;
		public int KilledCount;
	}

	/// <summary>
	/// Barter counts of one item.
	/// </summary>
	[Serializable]
	public class SaveItemTradeStatistic
	{
		public int ItemID;
		public int BarterGot;
		public int BarterSold;
	}

	/// <summary>
	/// Statistics that belong to no item.
	/// </summary>
	[Serializable]
	public class SaveOtherStatistic
	{
		public List<string> AchievementsMet = new List<string>();
		public int BatteriesChargedByLightingStrike;
	}

	/// <summary>
	/// Seeded and harvested plants of one plant item.
	/// </summary>
	[Serializable]
	public class SaveTerrainPlantStatistic
	{
		public int ItemID;
		public int SeededCount;
		public int HarvestedCount;
	}

	/// <summary>
	/// Cut trees of one tree item.
	/// </summary>
	[Serializable]
	public class SaveTerrainTreeStatistic
	{
		public int ItemID;
		public int CutCount;
	}
}
