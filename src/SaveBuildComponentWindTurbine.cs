using System;

/// <summary>
/// Saved state of BuildComponentPowerWindTurbine.
/// BuildComponentPowerWindTurbine.Save fills it and BuildComponentPowerWindTurbine.Load reads it back.
/// </summary>
[Serializable]
public class SaveBuildComponentWindTurbine
{
	public float RotatorRotation;
	public float RotorRotation;
}
