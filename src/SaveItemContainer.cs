using System;

/// <summary>
/// Saved state of ItemContainer.
/// ItemContainer.Save fills it and ItemContainer.Load reads it back.
/// </summary>
[Serializable]
public class SaveItemContainer
{
	public SaveNTIdentity SaveNTIdentity;
	public int TerrainBlockIndex;
	public SaveItemUnitResource SaveItemUnit;
	public SaveItemDecayController SaveItemDecayController;
}
