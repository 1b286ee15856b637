using System;

/// <summary>
/// Saved state of a TParticleSystem.
/// </summary>
[Serializable]
public class SaveTParticleSystem
{
	public bool IsPlaying;
	public float PlayTime;
	public bool IsVisible = true;
}
