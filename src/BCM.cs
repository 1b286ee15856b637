using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The modules of a finished build component (BCM = build component modules): work priority,
/// power (generator, consumer, battery), fuels, products, effects, damage effects and the forbid
/// flag. The effects, status view and tool meshes are set on the prefab; Init makes the other
/// modules from the item's PSIBuildModules. Changes of power or fuel are reported to the component
/// (OnBCMPowerChangeAction, OnBCMFuelChangeAction).
/// </summary>
[System.Serializable]
public class BCM
{
    public BuildComponent BuildComponent;

    public BCMPriorityController BCMPriorityController = new BCMPriorityController();
    public BCMEffectTypeController BCMEffectTypeController = new BCMEffectTypeController();

    [SerializeField]
    public List<BCMEffectBase> BCMEffects = new List<BCMEffectBase>();
    [SerializeField]
    public BCMEffectStatusView BCMEffectStatusView;

    /// <summary>
    /// Tools lying on the component; hidden while a colonist holds them.
    /// </summary>
    [SerializeField]
    public List<GameObject> GOsToolMesh = new List<GameObject>();

    /// <summary>
    /// Icon above the component asking for fuel; made by the UI when the item wants one.
    /// </summary>
    public UIIconFuelRequiredPanelScript UIIconFuelRequiredPanelScript;

    /// <summary>
    /// Power modules, null when the item has none.
    /// </summary>
    public BCMPowerGeneratorController BCMPowerGeneratorController;
    public BCMPowerConsumerController BCMPowerConsumerController;
    public BCMPowerBatteryController BCMPowerBatteryController;

    public List<BCMFuelController> BCMFuelControllers = new List<BCMFuelController>();
    public List<BCMProduceController> BCMProduceControllers = new List<BCMProduceController>();

    /// <summary>
    /// Fuel rod slots (reactors): refuel limit and whether the slot is used.
    /// </summary>
    public float[] FuelRodRefuelLimits = new float[0];
    public bool[] FuelRodsEnabled = new bool[0];

    public bool IsInUseColonist;

    /// <summary>
    /// Set by SetSwitchState: a wanted switch state not carried out yet.
    /// </summary>
    public bool IsSwitchStateRequired;

    private bool isForbid;
    private bool isOverPowered;

    #region Init

    public void Init(BuildComponent buildComponent)
    {
        this.BuildComponent = buildComponent;
        this.BCMPriorityController.Init(buildComponent);
        this.BCMEffectTypeController.Init(this);

        PSIBuildModules modules = buildComponent.ItemBuildComponent.PSIBuildModules;
        this.BCMPowerGeneratorController = null;
        this.BCMPowerConsumerController = null;
        this.BCMPowerBatteryController = null;
        if (modules.PSIMBuildPowerGeneratorInfo != null && modules.PSIMBuildPowerGeneratorInfo.ProducingUnits != 0.0f)
        {
            this.BCMPowerGeneratorController = new BCMPowerGeneratorController();
            this.BCMPowerGeneratorController.Init(modules.PSIMBuildPowerGeneratorInfo);
        }
        if (modules.PSIMBuildPowerConsumerInfo != null)
        {
            this.BCMPowerConsumerController = new BCMPowerConsumerController();
            this.BCMPowerConsumerController.Init(modules.PSIMBuildPowerConsumerInfo);
        }
        if (modules.PSIMBuildPowerBatteryInfo != null && modules.PSIMBuildPowerBatteryInfo.MaxUnits != 0.0f)
        {
            this.BCMPowerBatteryController = new BCMPowerBatteryController();
            this.BCMPowerBatteryController.Init(modules.PSIMBuildPowerBatteryInfo);
        }
        this.BCMFuelControllers.Clear();
        foreach (PSIBuildFuelInfo fuelInfo in modules.PSIBuildFuelInfos)
        {
            BCMFuelController fuelController = new BCMFuelController();
            fuelController.Init(fuelInfo);
            this.BCMFuelControllers.Add(fuelController);
        }
        this.BCMProduceControllers.Clear();
        foreach (PSIProduceInfo produceInfo in modules.PSIProduceInfos)
        {
            BCMProduceController produceController = new BCMProduceController();
            produceController.Init(produceInfo);
            this.BCMProduceControllers.Add(produceController);
        }

        foreach (BCMEffectBase effect in this.BCMEffects)
        {
            if (effect != null)
            {
                effect.Init(this);
            }
        }
        if (this.BCMEffectStatusView != null)
        {
            this.BCMEffectStatusView.Init(this);
        }
        this.BCMEffectTypeController.RecalcualteEffectTypesRepair(NTTimeManager.NTTimeGame);
    }

    #endregion Init

    #region State

    public bool IsForbid()
    {
        return this.isForbid;
    }

    public bool IsOverPowered()
    {
        return this.isOverPowered;
    }

    /// <summary>
    /// The power system is overloaded (or no longer); the component reacts to it.
    /// </summary>
    public void SetOverPowered(bool isOverPowered, long timeStamp)
    {
        if (this.isOverPowered == isOverPowered)
        {
            return;
        }
        this.isOverPowered = isOverPowered;
        if (this.BuildComponent != null)
        {
            this.BuildComponent.OnBCMPowerChangeAction(timeStamp);
        }
    }

    /// <summary>
    /// A component without a consumer module needs no power; one with it needs to be switched on,
    /// fed by its power system and not overloaded.
    /// </summary>
    public bool IsPowerValid()
    {
        if (this.BCMPowerConsumerController == null)
        {
            return true;
        }
        return this.BCMPowerConsumerController.IsOnCurrent() && this.BCMPowerConsumerController.IsPowered && !this.isOverPowered;
    }

    /// <summary>
    /// A component without fuel modules needs no fuel; otherwise every fuel must have some left.
    /// </summary>
    public bool IsFuelValid()
    {
        foreach (BCMFuelController fuelController in this.BCMFuelControllers)
        {
            if (!fuelController.IsFuelValid())
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// A switched state (the component's IsStateUpdateRequired) waits for a colonist to carry it
    /// out, or no longer.
    /// </summary>
    public void SetSwitchState(bool isStateUpdateRequired)
    {
        this.IsSwitchStateRequired = isStateUpdateRequired;
    }

    /// <summary>
    /// Switches the power modules (consumer and generator) on or off.
    /// </summary>
    public void SetPowerOnOff(bool isOn)
    {
        bool isChanged = false;
        if (this.BCMPowerConsumerController != null && this.BCMPowerConsumerController.IsOn != isOn)
        {
            this.BCMPowerConsumerController.IsOn = isOn;
            isChanged = true;
        }
        if (this.BCMPowerGeneratorController != null && this.BCMPowerGeneratorController.IsOn != isOn)
        {
            this.BCMPowerGeneratorController.IsOn = isOn;
            isChanged = true;
        }
        if (isChanged && this.BuildComponent != null)
        {
            this.BuildComponent.OnBCMPowerChangeAction(NTTimeManager.NTTimeGame);
        }
    }

    #endregion State

    #region Effects

    /// <summary>
    /// A working colonist's action (a hit, a stir): the effects the component lets take part start
    /// running.
    /// </summary>
    public void ColonistTriggerAction()
    {
        this.IsInUseColonist = true;
        foreach (BCMEffectBase effect in this.BCMEffects)
        {
            if (effect == null)
            {
                continue;
            }
            if (this.BuildComponent == null || this.BuildComponent.OnSetInColonistItemUseActionFromBCM(effect))
            {
                effect.SetInUse(true);
            }
        }
    }

    /// <summary>
    /// Shows or hides the tools lying on the component.
    /// </summary>
    public void ToolMeshVisibleAction(bool isVisible)
    {
        foreach (GameObject goTool in this.GOsToolMesh)
        {
            if (goTool != null)
            {
                goTool.SetActive(isVisible);
            }
        }
    }

    public void SetBCMEffectSpeeds(float speed)
    {
        foreach (BCMEffectBase effect in this.BCMEffects)
        {
            if (effect != null)
            {
                effect.SetSpeed(speed);
            }
        }
    }

    #endregion Effects

    #region NT

    /// <summary>
    /// One on/off flag per power slot, generator first, then consumer.
    /// </summary>
    public void NTUpdateStateBuildPowerModule(NTS_StateUpdateBuildPowerModule nts)
    {
        int index = 0;
        bool isChanged = false;
        if (this.BCMPowerGeneratorController != null && nts.IsOn != null && index < nts.IsOn.Length)
        {
            isChanged |= this.BCMPowerGeneratorController.IsOn != nts.IsOn[index];
            this.BCMPowerGeneratorController.IsOn = nts.IsOn[index];
            index++;
        }
        if (this.BCMPowerConsumerController != null && nts.IsOn != null && index < nts.IsOn.Length)
        {
            isChanged |= this.BCMPowerConsumerController.IsOn != nts.IsOn[index];
            this.BCMPowerConsumerController.IsOn = nts.IsOn[index];
        }
        if (isChanged && this.BuildComponent != null)
        {
            this.BuildComponent.OnBCMPowerChangeAction(NTTimeManager.NTTimeGame);
        }
    }

    /// <summary>
    /// Fill and refuel limits per fuel slot.
    /// </summary>
    public void NTUpdateStateBuildFuelModule(NTS_StateUpdateBuildFuelModule nts)
    {
        for (int i = 0; i < this.BCMFuelControllers.Count; i++)
        {
            if (nts.CurrentMaxFillCount != null && i < nts.CurrentMaxFillCount.Length)
            {
                this.BCMFuelControllers[i].MaxFillCount = nts.CurrentMaxFillCount[i];
            }
            if (nts.CurrentRefuelLimitCount != null && i < nts.CurrentRefuelLimitCount.Length)
            {
                this.BCMFuelControllers[i].RefuelLimitCount = nts.CurrentRefuelLimitCount[i];
            }
        }
        if (this.BuildComponent != null)
        {
            PlayerBuildComponentController.TryReInitBuildComponent(this.BuildComponent);
        }
    }

    /// <summary>
    /// Refuel limit and enabled flag per fuel rod slot; the arrays are taken as sent.
    /// </summary>
    public void NTUpdateStateBuildFuelRodModule(NTS_StateUpdateBuildFuelRodModule nts)
    {
        this.FuelRodRefuelLimits = nts.CurrentRefuelLimitCount ?? new float[0];
        this.FuelRodsEnabled = nts.IsEnabled ?? new bool[0];
        if (this.BuildComponent != null)
        {
            PlayerBuildComponentController.TryReInitBuildComponent(this.BuildComponent);
        }
    }

    public void NTUpdateStateBuildForbidModule(NTS_StateUpdateBuildForbidModule nts)
    {
        this.isForbid = nts.IsForbid;
        if (this.BuildComponent != null)
        {
            PlayerBuildComponentController.TryReInitBuildComponent(this.BuildComponent);
        }
    }

    #endregion NT
}
