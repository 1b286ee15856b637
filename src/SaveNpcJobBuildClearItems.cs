using System;

/// <summary>
/// Saved state of NpcJobBuildClearItems.
/// NpcJobBuildClearItems.Save fills it and NpcJobBuildClearItems.Load reads it back.
/// </summary>
[Serializable]
public class SaveNpcJobBuildClearItems : SaveJobBase
{
	public NpcJobBuildClearItems.PROGESSSTATE ProgressState;
	public SaveItemContainerCollector SaveItemContainerCollector;
	public int TerrainBlockTarget;
	public SaveNTIdentity SaveNTIdentityBuildComponentPre;
	public NpcJobBuildClearItems.CHECK_TYPE CheckType;
}
