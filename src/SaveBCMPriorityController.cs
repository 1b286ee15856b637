using System;

/// <summary>
/// Saved state of BCMPriorityController.
/// BCMPriorityController.Save fills it and BCMPriorityController.Load reads it back.
/// </summary>
[Serializable]
public class SaveBCMPriorityController
{
	public int Priority;
}
