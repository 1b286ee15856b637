using System;
using UnityEngine;

/// <summary>
/// Saved state of BuildComponentPre.
/// BuildComponentPre.Save fills it and BuildComponentPre.Load reads it back.
/// </summary>
[Serializable]
public class SaveBuildComponentPre
{
	public SaveNTIdentity SaveNTIdentity;
	public Vector3Int TerrainBlockIndex;
	public BuildComponentBase.ROATATION_TYPE RotationType;
	public int ItemID;
	public SaveNTProgressController SaveNTProgressController;
	public SaveNTProgressFailController SaveNTProgressFailController;
	public SaveBCIB SaveBCIB;
	public SaveBCMPriorityController SaveBCMPriorityController;
}
