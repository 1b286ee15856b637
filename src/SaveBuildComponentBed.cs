using System;

/// <summary>
/// Saved state of BuildComponentBed.
/// BuildComponentBed.Save fills it and BuildComponentBed.Load reads it back.
/// </summary>
[Serializable]
public class SaveBuildComponentBed
{
	public BuildComponentBed.BED_TYPE Type;
}
