using System;

/// <summary>
/// Saved state every AI controller shares: its id and whether and when it was destroyed.
/// AIControllerBase.Save fills it and AIControllerBase.Load reads it back; the controller saves
/// derive from it.
/// </summary>
[Serializable]
public class SaveAIControllerBase
{
	public int ID;
	public bool IsDestroyedDone;
	public long TimeStampDestroyed;
}
