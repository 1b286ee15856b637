using System;

/// <summary>
/// Saved state of UndergroundHoleController.
/// UndergroundHoleController.Save fills it and UndergroundHoleController.Load reads it back.
/// </summary>
[Serializable]
public class SaveUndergroundHoleController
{
	public SaveNTTimerCoolDown NTTimerFromUnderGround;
	public SaveNTTimerCoolDown NTTimerToUnderGround;
	public SaveNTTimerCoolDown NTTimerTerrainGrassAdd;
	public SaveNTTimerCoolDown NTTimerTerrainGrassRemove;
	public bool IsTerrainGrassRemoved;
	public bool IsUnderGround;
}
