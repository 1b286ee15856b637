using System;
using System.Collections.Generic;

/// <summary>
/// Saved state of AICCreatureStateController: one entry per creature, kept in parallel lists
/// (identity id, state and the target, check and leave blocks by identity id).
/// </summary>
[Serializable]
public class SaveAICCreatureStateController
{
	public List<int> NTIdentityIDsCreature = new List<int>();
	public List<int> States = new List<int>();
	public List<int> TerrainBlocksTarget = new List<int>();
	public List<int> TerrainBlocksCheck = new List<int>();
	public List<int> TerrainBlocksLeave = new List<int>();
}
