using System;

/// <summary>
/// Saved state of AIETShortCircuitController.
/// AIETShortCircuitController.Save fills it and AIETShortCircuitController.Load reads it back. It is part of SaveAIETAIPlayerController.
/// </summary>
[Serializable]
public class SaveAIETShortCircuitController
{
	public bool IsRaining;
	public long TimeStampNextCheck = -1;
	public long TimeStampCoolDownEnd;
}
