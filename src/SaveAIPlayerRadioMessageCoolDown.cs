using System;

/// <summary>
/// Saved state of AIPlayerRadioMessageCoolDown.
/// AIPlayerRadioMessageCoolDown.Save fills it and AIPlayerRadioMessageCoolDown.Load reads it back.
/// </summary>
[Serializable]
public class SaveAIPlayerRadioMessageCoolDown
{
	public string Key;
	public SaveNTTimerCoolDown NTTimerCoolDown;
}
