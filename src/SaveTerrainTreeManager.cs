using System;

/// <summary>
/// Saved state of the TerrainTreeManager. The trees save themselves, so the manager stores
/// nothing of its own.
/// </summary>
[Serializable]
public class SaveTerrainTreeManager
{
}
