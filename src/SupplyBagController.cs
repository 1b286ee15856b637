/// <summary>
/// Holds food and drink unit counts with a consume value and time for each, and copies every field
/// to and from a save record in Load and Save.
/// </summary>
public class SupplyBagController
{
    public int UnitsFood;

    public int UnitsDrink;

    /// <summary>
    /// These defaults hold only until Load overwrites them.
    /// </summary>
    public float ConsumeValueFood = 1400;
    public float ConsumeTimeFood = 10;
    public float ConsumeValueDrink = 1400;
    public float ConsumeTimeDrink = 20;

    public int ItemSEIDDrink = -1;

    public void Load(SaveSupplyBagController save)
    {
        UnitsFood = save.UnitsFood;
        ConsumeValueFood = save.ConsumeValueFood;
        ConsumeTimeFood = save.ConsumeTimeFood;
        UnitsDrink = save.UnitsDrink;
        ConsumeValueDrink = save.ConsumeValueDrink;
        ConsumeTimeDrink = save.ConsumeTimeDrink;
        ItemSEIDDrink = save.ItemSEIDDrink;
    }

    public SaveSupplyBagController Save()
    {
        var ret = new SaveSupplyBagController()
        {
            UnitsFood = UnitsFood,
            ConsumeValueFood = ConsumeValueFood,
            ConsumeTimeFood = ConsumeTimeFood,
            UnitsDrink = UnitsDrink,
            ConsumeValueDrink = ConsumeValueDrink,
            ConsumeTimeDrink = ConsumeTimeDrink,
            ItemSEIDDrink = ItemSEIDDrink
        };
        return ret;
    }

    /// <summary>
    /// Empties both unit counts but keeps the consume settings and ItemSEIDDrink.
    /// </summary>
    public void SetNull()
    {
        UnitsFood = 0;
        UnitsDrink = 0;
        return;
    }
}
