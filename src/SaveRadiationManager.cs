using System;

/// <summary>
/// Saved state of RadiationManager.
/// RadiationManager.Save fills it and RadiationManager.Load reads it back. TerrainManager.LoadWorld hands it over from SaveTerrain.
/// No first-commit code reads or writes a field of it yet, so it holds none.
/// </summary>
[Serializable]
public class SaveRadiationManager
{
}
