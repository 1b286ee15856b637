using System;

/// <summary>
/// Fuel module: which item burns, how much is filled (CurrentCount, a fraction while burning),
/// how far colonists fill it (MaxFillCount) and below which count they refuel (RefuelLimitCount).
/// </summary>
public class BCMFuelController
{
    public enum TYPE { FUEL, FOOD, WATER, AMMO }

    public TYPE Type;
    public int ItemID;
    public int MaxCount;
    public float FullConsumeTime;

    public float CurrentCount;
    public int MaxFillCount;
    public int RefuelLimitCount;

    /// <summary>
    /// The key is matched after upper-casing. A null or unknown key gives FUEL.
    /// </summary>
    public static TYPE GetTypeFromKey(string key)
    {
        try
        {
            return (TYPE)Enum.Parse(typeof(TYPE), key.ToUpper());
        }
        catch
        {
            return TYPE.FUEL;
        }
    }

    public void Init(PSIBuildFuelInfo info)
    {
        this.Type = info.Type;
        this.ItemID = info.ItemID;
        this.MaxCount = info.MaxCount;
        this.FullConsumeTime = info.FullConsumeTime;
        this.CurrentCount = info.RefillCountInit;
        this.MaxFillCount = info.MaxCount;
        this.RefuelLimitCount = 0;
    }

    public bool IsFuelValid()
    {
        return this.CurrentCount > 0f;
    }
}
