using System;

/// <summary>
/// Saved state of an NTProgressController.
/// </summary>
[Serializable]
public class SaveNTProgressController
{
	public float RequiredUnits;
	public float AchievedUnits;
	public float CurrentWorkerUnits;
	public long TimeStampStart;
	public bool IsWorkerConnected;
}
