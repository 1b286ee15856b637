/// <summary>
/// Power module of a component that uses power: how many units it needs, whether it is switched
/// on, and whether its power system currently feeds it.
/// </summary>
public class BCMPowerConsumerController
{
    public float RequiredUnits;
    public bool IsPowerOnOffBlocked;

    /// <summary>
    /// Switch state as set by the owner or a power switch.
    /// </summary>
    public bool IsOn = true;

    /// <summary>
    /// Set by the power system: true while it delivers RequiredUnits.
    /// </summary>
    public bool IsPowered;

    public void Init(PSIMBuildPowerConsumerInfo info)
    {
        this.RequiredUnits = info.RequiredUnits;
        this.IsPowerOnOffBlocked = info.IsPowerOnOffBlocked;
    }

    public bool IsOnCurrent()
    {
        return this.IsOn;
    }
}
