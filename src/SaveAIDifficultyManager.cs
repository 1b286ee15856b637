using System;

/// <summary>
/// Saved state of AIDifficultyManager.
/// AIDifficultyManager.Save fills it and AIDifficultyManager.Load reads it back.
/// </summary>
[Serializable]
public class SaveAIDifficultyManager
{
	public AIDifficultyManager.DIFFICULTY Difficulty;
	public long CURRENT_PEACETIME_LIMIT;
	public bool IS_TIME_OF_PEACE_OVER;
}
