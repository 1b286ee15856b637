using UnityEngine;

/// <summary>
/// Deep drill bringing up a mineral resource; the owner sets how many pieces it keeps drilling
/// for (Value, at most the item's MaxCount).
/// </summary>
public class BuildComponentDeepDrilling : BuildComponentConsumer
{
    public int Value;

    public void StateUpdateFromNTS(NTS_StateUpdateBuildComponentDeepDrilling nts)
    {
        ItemBuildComponentDeepDrilling item = this.ItemBuildComponent as ItemBuildComponentDeepDrilling;
        this.Value = item == null ? nts.Value : Mathf.Clamp(nts.Value, 0, item.PSIBuildComponentDeepDrilling.MaxCount);
        PlayerBuildComponentController.TryReInitBuildComponent(this);
    }
}
