using System.Collections.Generic;

/// <summary>
/// Damage effects of a build component (smoke, sparks, fire): an effect of the item's repair info
/// shows while the health is under its WhenValueLower.
/// </summary>
public class BCMEffectTypeController
{
    public BCM BCM;

    public List<BuildComponent.BC_EFFECT_TYPE> ActiveEffectTypes = new List<BuildComponent.BC_EFFECT_TYPE>();

    public void Init(BCM bcm)
    {
        this.BCM = bcm;
    }

    /// <summary>
    /// Recomputes the active effects of a component after its health changed.
    /// </summary>
    public static void TryRecheckEffectOnBuildComponent(BuildComponent buildComponent)
    {
        if (buildComponent == null || buildComponent.BCM == null)
        {
            return;
        }
        buildComponent.BCM.BCMEffectTypeController.RecalcualteEffectTypesRepair(NTTimeManager.NTTimeGame);
    }

    public void RecalcualteEffectTypesRepair(long timeStamp)
    {
        ActiveEffectTypes.Clear();
        if (this.BCM == null || this.BCM.BuildComponent == null || this.BCM.BuildComponent.BuildComponentStatusController == null)
        {
            return;
        }
        BuildComponent buildComponent = this.BCM.BuildComponent;
        float health01 = buildComponent.BuildComponentStatusController.GetHealthValue01();
        foreach (PSIBCEffectTypeInfo info in buildComponent.ItemBuildComponent.PSIBuildRepairInfo.PSIBCEffectTypeInfos)
        {
            if (health01 < info.WhenValueLower && info.EffectType != BuildComponent.BC_EFFECT_TYPE.NULL && !ActiveEffectTypes.Contains(info.EffectType))
            {
                ActiveEffectTypes.Add(info.EffectType);
            }
        }
    }
}
