/*
 * Serializable spawn request that converts to and from the NTS_AIIS network form. Enums travel as
 * bytes, and scene objects travel as integer IDs that NTIdentityManager resolves on the way in and
 * looks up on the way out. Build components are written by their own NTIdentity.ID, while terrain
 * blocks go through GetTerrainBlockNTID. IsUseGroupKey, AIGroupKey, AIGroupIndex and Time are
 * carried by neither conversion.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class AIIS
{
	public enum INIT_TYPE
	{
		DEFAULT,
		BUILDCOMPONENTS
	}

	public enum SPAWN_POSITION_TYPE
	{
		TERRAINBLOCK_START,
		TERRAINBLOCK_TARGET,
		AROUND_BUILDCOMPONENTS
	}

	public INIT_TYPE InitType;

	public bool IsUseGroupKey;

	public string AIGroupKey;

	public int AIGroupIndex;

	/// <summary>
	/// Starts at -1, and neither conversion sets it, so an instance built by ConvertTo keeps -1.
	/// </summary>
	public float Time = -1f;

	public SPAWN_POSITION_TYPE SpawnPositionType;

	public TerrainBlock TerrainBlockStart;

	public TerrainBlock TerrainBlockTarget;

	public List<BuildComponent> BuildComponentsTarget = new List<BuildComponent>();

	public List<TerrainBlock> TerrainBlocks = new List<TerrainBlock>();

	public int EquipmentPoints;

	public static AIIS ConvertTo(NTS_AIIS nts)
	{
		AIIS result = new AIIS
		{
			InitType = (INIT_TYPE)nts.InitType,
			SpawnPositionType = (SPAWN_POSITION_TYPE)nts.SpawnPositionType,
			TerrainBlockStart = NTIdentityManager.GetObjectAs<TerrainBlock>(nts.TerrainBlockStart),
			TerrainBlockTarget = NTIdentityManager.GetObjectAs<TerrainBlock>(nts.TerrainBlockTarget),
			EquipmentPoints = nts.EquipmentPoints
		};
		// Order is kept: the i-th ID becomes the i-th list entry, appended to the lists the field
		// initializers left empty.
		int[] targetIds = nts.NTIdentidiesTarget;
		foreach (int targetId in targetIds)
		{
			result.BuildComponentsTarget.Add(NTIdentityManager.GetObjectAs<BuildComponent>(targetId));
		}
		int[] terrainBlockIds = nts.TerrainBlocks;
		foreach (int terrainBlockId in terrainBlockIds)
		{
			result.TerrainBlocks.Add(NTIdentityManager.GetObjectAs<TerrainBlock>(terrainBlockId));
		}
		return result;
	}

	public static NTS_AIIS ConvertFrom(AIIS aiis)
	{
		// The arrays are sized to the list counts, so the loops below fill every slot by index.
		NTS_AIIS result = new NTS_AIIS
		{
			InitType = (byte)aiis.InitType,
			SpawnPositionType = (byte)aiis.SpawnPositionType,
			TerrainBlockStart = NTIdentityManager.GetTerrainBlockNTID(aiis.TerrainBlockStart),
			TerrainBlockTarget = NTIdentityManager.GetTerrainBlockNTID(aiis.TerrainBlockTarget),
			EquipmentPoints = aiis.EquipmentPoints,
			NTIdentidiesTarget = new int[aiis.BuildComponentsTarget.Count],
			TerrainBlocks = new int[aiis.TerrainBlocks.Count]
		};
		for (int i = 0; i < aiis.BuildComponentsTarget.Count; i++)
		{
			// Each target is read straight through NTIdentity.ID, so every list entry needs a
			// non-null component with an identity.
			result.NTIdentidiesTarget[i] = aiis.BuildComponentsTarget[i].NTIdentity.ID;
		}
		for (int j = 0; j < aiis.TerrainBlocks.Count; j++)
		{
			result.TerrainBlocks[j] = NTIdentityManager.GetTerrainBlockNTID(aiis.TerrainBlocks[j]);
		}
		return result;
	}

	public static SPAWN_POSITION_TYPE GetSpawnPositionTypeOfKey(string key)
	{
		try
		{
			// Matching uses the uppercased name, so "around_buildcomponents" parses to
			// AROUND_BUILDCOMPONENTS. A null, empty or unknown key throws, and the catch falls
			// back to TERRAINBLOCK_START.
			return (SPAWN_POSITION_TYPE)Enum.Parse(typeof(SPAWN_POSITION_TYPE), key.ToUpper());
		}
		catch
		{
			return SPAWN_POSITION_TYPE.TERRAINBLOCK_START;
		}
	}
}
