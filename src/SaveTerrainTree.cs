using System;
using UnityEngine;

/// <summary>
/// Saved state of TerrainTree.
/// TerrainTree.Save fills it and TerrainTree.Load reads it back.
/// </summary>
[Serializable]
public class SaveTerrainTree
{
	public SaveNTIdentity SaveNTIdentity;
	public SaveNTProgressController SaveNTProgressController;
	public int NTIdentityIDTerrainBlock;
	public int ItemID;
	public int TreeObjectIndex;
	public float YRotation;
	public SaveNTTimerExpire SaveNTTimerExpire;
	public Vector3 Scale;
	public int CurrentGrowStageIndex;
	public TerrainTree.TREE_TYPE Type;
}
