using System;

/// <summary>
/// Saved plant slot of a TerrainZonePlants: the block (by identity) and its progress.
/// </summary>
[Serializable]
public class SaveTerrainZonePlantSlot
{
	public int TerrainBlock;
	public SaveNTProgressController SaveNTProgressController;
}
