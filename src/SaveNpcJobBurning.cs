using System;

/// <summary>
/// Saved state of NpcJobBurning.
/// NpcJobBurning.Save fills it and NpcJobBurning.Load reads it back.
/// </summary>
[Serializable]
public class SaveNpcJobBurning : SaveJobBase
{
	public NpcJobBurning.PROGESSSTATE ProgressState;
}
