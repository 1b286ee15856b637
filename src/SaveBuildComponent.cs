using System;
using UnityEngine;

/// <summary>
/// Saved finished build component: its identity, block, rotation and item, and the state of its
/// kind (LoadFunctions.LoadBuildComponents builds it again on its block and loads that state).
/// </summary>
[Serializable]
public class SaveBuildComponent
{
	public SaveNTIdentity SaveNTIdentity;
	public Vector3Int TerrainBlockIndex;
	public BuildComponentBase.ROATATION_TYPE RotationType;
	public int ItemID;
	public SaveBuildComponentCraft SaveBuildComponentCraft = new SaveBuildComponentCraft();
	public SaveBuildComponentBed SaveBuildComponentBed;
	public SaveBuildComponentPowerSwitch SaveBuildComponentPowerSwitch;
}
