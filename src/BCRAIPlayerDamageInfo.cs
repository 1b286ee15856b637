using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Accumulates damage per AI player on one build component and turns it into each player's share of
/// the total. Hits from objects with the same owner are merged into one entry.
/// `GetAIPlayerDamageFactorInfos` rebuilds a reused list on each call, so a list a caller keeps
/// changes on the next call. Owner IDs pass through a load mapping when restored.
/// </summary>
public class BCRAIPlayerDamageInfo
{
	public List<AIPlayerDamageInfo> AIPlayerDamageInfos = new List<AIPlayerDamageInfo>();
	private List<AIPlayerDamageFactorInfo> aiPlayerDamageFactorInfos = new List<AIPlayerDamageFactorInfo>();

	public BCRAIPlayerDamageInfo() { }

	public void Load(SaveBCRAIPlayerDamageInfo save)
	{
		// Appends to the existing entries without clearing them.
		foreach(SaveBCRAIPlayerDamageInfo.SaveAIPlayerDamageInfo saveAIPlayerDamageInfo in save.AIPlayerDamageInfos)
		{
			AIPlayerDamageInfos.Add(new AIPlayerDamageInfo()
			{
				AIPlayer = AIPlayerManager.GetAIPlayer(NTSettings.GetLoadMappedOwnerID(saveAIPlayerDamageInfo.AIPlayerID)),
				Damage = saveAIPlayerDamageInfo.Damage
			});
		}
	}

	public SaveBCRAIPlayerDamageInfo Save()
	{
		SaveBCRAIPlayerDamageInfo saveBCRAIPlayerDamageInfo = new SaveBCRAIPlayerDamageInfo();

		foreach(AIPlayerDamageInfo aiPlayerDamageInfo in AIPlayerDamageInfos)
		{
			saveBCRAIPlayerDamageInfo.AIPlayerDamageInfos.Add(new SaveBCRAIPlayerDamageInfo.SaveAIPlayerDamageInfo()
			{
				AIPlayerID = aiPlayerDamageInfo.AIPlayer.OwnerID,
				Damage = aiPlayerDamageInfo.Damage
			});
		}

		return saveBCRAIPlayerDamageInfo;
	}

	public void AddAIPlayerDamageInfo(float damage, object referencedObject)
	{
		// Damage is keyed by the owner of the dealing object, so all of one player's objects add
		// into one entry.
		AIPlayer aiPlayer = AIPlayerManager.GetAIPlayer(NTIdentityManager.GetOwnerIDOfObject(referencedObject));

		foreach(AIPlayerDamageInfo aiPlayerDamageInfo in AIPlayerDamageInfos)
		{
			if(aiPlayerDamageInfo.AIPlayer == aiPlayer)
			{
				aiPlayerDamageInfo.Damage += damage;
				return;
			}
		}

		AIPlayerDamageInfos.Add(new AIPlayerDamageInfo() { AIPlayer = aiPlayer, Damage = damage });
	}

	public List<AIPlayerDamageFactorInfo> GetAIPlayerDamageFactorInfos()
	{
		aiPlayerDamageFactorInfos.Clear();

		float totalDamage = 0;
		foreach(AIPlayerDamageInfo aiPlayerDamageInfo in AIPlayerDamageInfos)
		{
			totalDamage = totalDamage + aiPlayerDamageInfo.Damage;
		}

		foreach(AIPlayerDamageInfo aiPlayerDamageInfo in AIPlayerDamageInfos)
		{
			AIPlayerDamageFactorInfo aIPlayerDamageFactorInfo = new AIPlayerDamageFactorInfo()
			{
				AIPlayer = aiPlayerDamageInfo.AIPlayer,
				Damage = aiPlayerDamageInfo.Damage,
				Factor = totalDamage == 0 ? 0 : aiPlayerDamageInfo.Damage / totalDamage
			};

			aiPlayerDamageFactorInfos.Add(aIPlayerDamageFactorInfo);
		}

		return aiPlayerDamageFactorInfos;
	}

	public void Clear()
	{
		AIPlayerDamageInfos.Clear();
	}

	public class AIPlayerDamageInfo
	{
		public AIPlayer AIPlayer;
		public float Damage;
	}

	public struct AIPlayerDamageFactorInfo
	{
		public AIPlayer AIPlayer;
		public float Damage;
		public float Factor;
	}
}
