using System;

/// <summary>
/// Saved state of AIControllerNpcPlayerGroup.
/// AIControllerNpcPlayerGroup.Save fills it and AIControllerNpcPlayerGroup.Load reads it back.
/// </summary>
[Serializable]
public class SaveAIControllerNpcPlayerGroup : SaveAIControllerBase
{
	public AIControllerNpcPlayerGroup.TYPE Type;
	public bool IsEventOver;
	public int[] NTIdentityIdsNpcsA;
	public int[] NTIdentityIdsNpcsB;
}
