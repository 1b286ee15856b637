using System;

/// <summary>
/// Saved state of AIETLightingstrikeController.
/// AIETLightingstrikeController.Save fills it and AIETLightingstrikeController.Load reads it back. It is part of SaveAIEventTriggerManager.
/// </summary>
[Serializable]
public class SaveAIETLightingstrikeController
{
	public long TimeStampNextCheck = -1;
	public long TimeStampCoolDownEnd;
}
