using System;

/// <summary>
/// Saved state every build component effect shares. BCMEffectBase.Save fills it and
/// BCMEffectBase.Load reads it back; the effect saves derive from it.
/// </summary>
[Serializable]
public class SaveBCMEffectBase
{
	public int LinkedID;
	public bool IsInUse;
	public float Speed;
}
