using System;

/// <summary>
/// Saved state of AIETTreeRemoveController.
/// AIETTreeRemoveController.Save fills it and AIETTreeRemoveController.Load reads it back.
/// </summary>
[Serializable]
public class SaveAIETTreeRemoveController
{
	public float TreesCutValue;
	public int TerrainBlockLastCut;
}
