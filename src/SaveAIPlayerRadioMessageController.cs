using System;
using System.Collections.Generic;

/// <summary>
/// Saved state of AIPlayerRadioMessageController.
/// AIPlayerRadioMessageController.Save fills it and AIPlayerRadioMessageController.Load reads it back.
/// </summary>
[Serializable]
public class SaveAIPlayerRadioMessageController
{
	public int AIPlayerID;
	public List<SaveAIPlayerRadioMessageInfo> AIPlayerRadioMessageInfos = new List<SaveAIPlayerRadioMessageInfo>();
	public List<SaveAIPlayerRadioMessageCoolDown> AIPlayerRadioMessageCoolDowns = new List<SaveAIPlayerRadioMessageCoolDown>();
}
