/*
 * Food and drink supplies for an NPC. Each has units (default 0), a consume value (1400) and a
 * consume time (10 for food, 20 for drink).
 */
using UnityEngine;

public class AINpcCreateSupplyBagInfoKS
{
    public string KeyInfo = "default";
}

public class AINpcCreateSupplyBagInfo
{
    public string KeyThis = "default";
    public int UnitsFood = 0;
    public float ConsumeValueFood = 1400;
    public float ConsumeTimeFood = 10f;
    public int UnitsDrink = 0;
    public float ConsumeValueDrink = 1400;
    public float ConsumeTimeDrink = 20f;
    public int ItemSEIDDrink = -1;
}
