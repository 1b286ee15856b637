using System;

/// <summary>
/// Saved state of NpcItemUseController.
/// NpcItemUseController.Save fills it and NpcItemUseController.Load reads it back.
/// </summary>
[Serializable]
public class SaveNpcItemUseController
{
	public SaveItemUnitResource SaveItemUnitTransport;
	public SaveItemUnitResource SaveItemUnitWeapon0;
	public SaveItemUnitResource SaveItemUnitWeapon1;
	public SaveAmmoUseController SaveAmmoUseController;
	public SaveSupplyBagController SaveSupplyBagController;
	public bool IsItemHolderVisible;
	public bool IsHoldPriorityItem;
	public SaveWeaponBowController SaveWeaponBowController;
	public SaveWeaponGunController SaveWeaponGunController;
	public SaveWeaponRPGController SaveWeaponRPGController;
}
