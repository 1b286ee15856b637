using System;
using System.Collections.Generic;

/// <summary>
/// Saved state of AIRadioMessageManager.
/// AIRadioMessageManager.Save fills it and AIRadioMessageManager.Load reads it back.
/// </summary>
[Serializable]
public class SaveAIRadioMessageManager
{
	public bool IsInit;
	public int RADIOMESSAGE_ID;
	public List<SaveAIPlayerRadioMessageController> AIPlayerRadioMessageControllers = new List<SaveAIPlayerRadioMessageController>();
}
