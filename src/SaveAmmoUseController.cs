using System;

/// <summary>
/// Saved state of AmmoUseController.
/// AmmoUseController.Save fills it and AmmoUseController.Load reads it back.
/// </summary>
[Serializable]
public class SaveAmmoUseController
{
	public SaveItemUnitResource SaveItemUnitAmmo;
	/// <summary>
	/// -1 for none.
	/// </summary>
	public int ItemWeaponFuel = -1;
	public AmmoUseController.TYPE Type;
	public long TimeStampStartFuel;
	public bool IsActiveFuel;
	public float CurrentUnitsFuel;
	public float ItemLossPerSecond;
	public float MaxCount;
}
