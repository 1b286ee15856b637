using System;

/// <summary>
/// Saved state of BuildComponentPowerSolarGenerator.
/// BuildComponentPowerSolarGenerator.Save fills it and BuildComponentPowerSolarGenerator.Load reads it back.
/// </summary>
[Serializable]
public class SaveBuildComponentSolarGenerator
{
	public float RotationCurrent;
	public float RotationWant;
	public float LightItensity;
	public float PanelsInShadowCurrent;
	public float PanelsInShadowWant;
	public float FinalFactorCurrent;
	public float FinalFactorWant;
}
