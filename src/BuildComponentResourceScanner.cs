using UnityEngine;

/// <summary>
/// A scanner that finds the mineral resources around it, searching a growing radius up to the
/// item's MaxRadius. Its owner picks the speed (SpeedIndex into the item's time modifiers and
/// power needs); the speed travels as a state update.
/// </summary>
public class BuildComponentResourceScanner : BuildComponentConsumer
{
    public int SpeedIndex;

    /// <summary>
    /// How far the scan has got, in blocks.
    /// </summary>
    public int Radius;

    public ItemBuildComponentResourceScanner ItemBuildComponentResourceScanner
    {
        get
        {
            return this.ItemBuildComponent as ItemBuildComponentResourceScanner;
        }
    }

    public PSIBuildComponentResourceScanner PSIBuildComponentResourceScanner
    {
        get
        {
            ItemBuildComponentResourceScanner item = this.ItemBuildComponentResourceScanner;
            return item == null ? null : item.PSIBuildComponentResourceScanner;
        }
    }

    public bool IsFinished()
    {
        PSIBuildComponentResourceScanner psi = this.PSIBuildComponentResourceScanner;
        return psi != null && this.Radius >= psi.MaxRadius;
    }

    /// <summary>
    /// The speed chosen by the owner, kept inside the speeds the item has.
    /// </summary>
    public void NTStateUpdateFromNTS(NTS_StateUpdateBuildComponentResourceScanner nts)
    {
        PSIBuildComponentResourceScanner psi = this.PSIBuildComponentResourceScanner;
        int maxIndex = psi == null ? 0 : Mathf.Max(0, psi.TimeModifiers.Count - 1);
        this.SpeedIndex = Mathf.Clamp(nts.SpeedIndex, 0, maxIndex);
        PlayerBuildComponentController.TryReInitBuildComponent(this);
    }
}
