using System;

/// <summary>
/// Lightning rod: strikes in its range land on it. It can be connected to the power system of its
/// owner.
/// </summary>
public class BuildComponentLightningProtector : BuildComponent
{
    /// <summary>
    /// ROD only protects; POWER can also feed a strike into the power system.
    /// </summary>
    public enum TYPE { ROD, POWER }

    public bool IsConnectedWithPowerSystem;

    /// <summary>
    /// The key is matched after upper-casing. A null or unknown key gives ROD.
    /// </summary>
    public static TYPE GetTypeFromKey(string key)
    {
        try
        {
            return (TYPE)Enum.Parse(typeof(TYPE), key.ToUpper());
        }
        catch
        {
            return TYPE.ROD;
        }
    }

    public void NTStateUpdateFromNTS(NTS_StateUpdateBuildComponentLightningProtector nts)
    {
        this.IsConnectedWithPowerSystem = nts.IsConnectedWithPowerSystem;
        PlayerBuildComponentController.TryReInitBuildComponent(this);
    }
}
