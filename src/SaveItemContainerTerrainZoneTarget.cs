using System;

/// <summary>
/// Saved state of ItemContainerTerrainZoneTarget.
/// ItemContainerTerrainZoneTarget.Save fills it and ItemContainerTerrainZoneTarget.Load reads it back.
/// </summary>
[Serializable]
public class SaveItemContainerTerrainZoneTarget
{
	public int TerrainBlock;
}
