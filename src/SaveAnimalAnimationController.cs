using System;

/// <summary>
/// Saved state of AnimalAnimationController.
/// AnimalAnimationController.Save fills it and AnimalAnimationController.Load reads it back.
/// </summary>
[Serializable]
public class SaveAnimalAnimationController : SaveAnimationController
{
	public float AimRotationYCurrent;
	public float AimRotationYWant;
	public float HeadOverTakeCurrent;
	public float HeadOverTakeWant;
	public float HeadRotationXCurrent;
	public float HeadRotationXWant;
	public float RotationRecoilCurrent;
	public float RotationRecoilWant;
}
