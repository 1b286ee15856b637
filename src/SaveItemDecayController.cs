using System;

/// <summary>
/// Saved state of ItemContainerDecayController.
/// ItemContainerDecayController.Save fills it and ItemContainerDecayController.Load reads it back.
/// </summary>
[Serializable]
public class SaveItemDecayController
{
	public long TimeStampStart;
	public ItemContainerManager.DECAY_STATUS DecayStatus;
}
