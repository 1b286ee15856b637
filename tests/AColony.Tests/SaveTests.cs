using UnityEngine;
using Xunit;

public class SaveTests
{
    // A saved game goes through JsonUtility: what Save writes, Load must bring back.
    [Fact]
    public void SupplyBagComesBackFromItsSave()
    {
        var bag = new SupplyBagController { UnitsFood = 3, UnitsDrink = 2, ConsumeTimeDrink = 7, ItemSEIDDrink = 12 };

        string json = JsonUtility.ToJson(bag.Save());
        var loaded = new SupplyBagController();
        loaded.Load(JsonUtility.FromJson<SaveSupplyBagController>(json));

        Assert.Equal(3, loaded.UnitsFood);
        Assert.Equal(2, loaded.UnitsDrink);
        Assert.Equal(7f, loaded.ConsumeTimeDrink);
        Assert.Equal(12, loaded.ItemSEIDDrink);
    }
}
