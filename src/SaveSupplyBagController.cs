using System;

/// <summary>
/// Saved state of SupplyBagController.
/// SupplyBagController.Save fills it and SupplyBagController.Load reads it back.
/// </summary>
[Serializable]
public class SaveSupplyBagController
{
	public int UnitsFood;
	public float ConsumeValueFood;
	public float ConsumeTimeFood;
	public int UnitsDrink;
	public float ConsumeValueDrink;
	public float ConsumeTimeDrink;
	public int ItemSEIDDrink;
}
