using System;

/// <summary>
/// Saved terrain job marked on a block's target (a tree or plant to cut, a rock to mine): its
/// identity and the id of the target's block. LoadFunctions.LoadTerrainJobs marks the target there again.
/// </summary>
[Serializable]
public class SaveTerrainJob
{
	public SaveNTIdentity SaveNTIdentity;
	public int TerrainBlock;
}
