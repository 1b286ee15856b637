using System;

/// <summary>
/// Saved state of BuildComponentCraft.
/// BuildComponentCraft.Save fills it and BuildComponentCraft.Load reads it back.
/// </summary>
[Serializable]
public class SaveBuildComponentCraft
{
	public bool IsAutoSwitch;
	public bool IsBeforeCheck;
	public SaveNTProgressController SaveNTProgressController;
	public int SaveJobIDCounter;
	public SaveBuildComponentCraftJob[] SaveBuildComponentCraftJobs;
	public int SaveCurrentBuildComponentCraftJobID;
}
