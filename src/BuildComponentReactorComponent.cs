using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A part of a nuclear power plant: the reactor, its cooling unit or its console (the item's
/// ComponentType says which). Parts next to each other link through BuildReactorManager. The
/// console holds the wanted generation, cooling and alarm settings, which reach the reactor core
/// and the cooling unit of the plant.
/// </summary>
public class BuildComponentReactorComponent : BuildComponent
{
    /// <summary>
    /// Kind of part a footprint block connects; follows BuildReactorManager.COMPONENT_TYPE, shifted
    /// by one for NULL.
    /// </summary>
    public enum REACTOR_CONNECTOR_TYPE { NULL, REACTOR, COOLING, CONSOLE }

    /// <summary>
    /// A bool with a current and a wanted value, as Tools.WantInt for ints.
    /// </summary>
    public class WantBool
    {
        public bool CurrentValue;
        public bool WantValue;

        public void Init(bool value)
        {
            this.CurrentValue = value;
            this.WantValue = value;
        }

        public bool IsChange()
        {
            return this.CurrentValue != this.WantValue;
        }

        public void SetCurrentFromWant()
        {
            this.CurrentValue = this.WantValue;
        }
    }

    public ReactorComponentConnector ReactorComponentConnector = new ReactorComponentConnector();
    public ReactorCore ReactorCore = new ReactorCore();

    /// <summary>
    /// Console settings: generation level (0 = off), cooling on, alarm on.
    /// </summary>
    public Tools.WantInt WantIntConsoleGeneration = new Tools.WantInt();
    public WantBool WantBoolConsoleCooling = new WantBool();
    public WantBool WantBoolConsoleAlarm = new WantBool();

    public ItemBuildComponentReactorComponent ItemBuildComponentReactorComponent
    {
        get { return (ItemBuildComponentReactorComponent)this.ItemBuildComponent; }
    }

    private BuildReactorManager.COMPONENT_TYPE ComponentType
    {
        get { return this.ItemBuildComponentReactorComponent.PSIBuildComponentReactorComponent.ComponentType; }
    }

    #region Links

    public BuildComponentReactorComponent GetReactor()
    {
        if (this.ComponentType == BuildReactorManager.COMPONENT_TYPE.REACTOR)
        {
            return this;
        }
        return this.ReactorComponentConnector.BuildComponentReactor;
    }

    /// <summary>
    /// The console linked to this part, or to the reactor this part is linked to.
    /// </summary>
    public BuildComponentReactorComponent GetConsole()
    {
        if (this.ComponentType == BuildReactorManager.COMPONENT_TYPE.CONSOLE)
        {
            return this;
        }
        if (this.ReactorComponentConnector.BuildComponentConsole != null)
        {
            return this.ReactorComponentConnector.BuildComponentConsole;
        }
        BuildComponentReactorComponent reactor = this.GetReactor();
        return (reactor == null || reactor == this) ? null : reactor.ReactorComponentConnector.BuildComponentConsole;
    }

    /// <summary>
    /// The cooling unit linked to this part, or to the reactor this part is linked to.
    /// </summary>
    public BuildComponentReactorComponent GetCooling()
    {
        if (this.ComponentType == BuildReactorManager.COMPONENT_TYPE.COOLING)
        {
            return this;
        }
        if (this.ReactorComponentConnector.BuildComponentCooling != null)
        {
            return this.ReactorComponentConnector.BuildComponentCooling;
        }
        BuildComponentReactorComponent reactor = this.GetReactor();
        return (reactor == null || reactor == this) ? null : reactor.ReactorComponentConnector.BuildComponentCooling;
    }

    /// <summary>
    /// After all components of a save exist, the links are made again from the neighbouring
    /// reactors, on both sides, and a linked cooling unit takes the console's setting.
    /// </summary>
    public void LoadBuildComponentReactorComponentAfter(SaveBuildComponentReactorComponent save)
    {
        List<BuildComponent> reactors = new List<BuildComponent>(BuildReactorManager.GetReactorsToConnectList(this));
        foreach (BuildComponent b in reactors)
        {
            BuildComponentReactorComponent reactor = (BuildComponentReactorComponent)b;
            this.ReactorComponentConnector.TryLinkBuildComponent(reactor);
            reactor.ReactorComponentConnector.TryLinkBuildComponent(this);
        }
        if (this.ComponentType == BuildReactorManager.COMPONENT_TYPE.COOLING)
        {
            BuildComponentReactorComponent console = this.GetConsole();
            if (console != null)
            {
                this.SetCoolingOnOffFromExtern(console.WantBoolConsoleCooling.CurrentValue, NTTimeManager.NTTimeGame);
            }
        }
    }

    #endregion Links

    #region State

    /// <summary>
    /// Cooling unit: the console switches its power on or off.
    /// </summary>
    public void SetCoolingOnOffFromExtern(bool isOn, long timeStamp)
    {
        if (this.ComponentType != BuildReactorManager.COMPONENT_TYPE.COOLING)
        {
            return;
        }
        this.BCM.SetPowerOnOff(isOn);
        this.OnBCMPowerChangeAction(timeStamp);
    }

    /// <summary>
    /// Console settings from the network: they become current and go to the reactor core (on when
    /// the generation level is above 0, alarm) and to the cooling unit.
    /// </summary>
    public void NTStateUpdateFromNTS(NTS_StateUpdateBuildComponentReactorComponent nts)
    {
        this.WantIntConsoleGeneration.WantValue = nts.GenerationIndex;
        this.WantBoolConsoleCooling.WantValue = nts.IsCoolingOn;
        this.WantBoolConsoleAlarm.WantValue = nts.IsAlarmOn;
        this.WantIntConsoleGeneration.SetCurrentFromWant();
        this.WantBoolConsoleCooling.SetCurrentFromWant();
        this.WantBoolConsoleAlarm.SetCurrentFromWant();

        BuildComponentReactorComponent reactor = this.GetReactor();
        if (reactor != null)
        {
            reactor.ReactorCore.SetState(this.WantIntConsoleGeneration.CurrentValue > 0, this.WantBoolConsoleAlarm.CurrentValue);
            PlayerBuildComponentController.TryReInitBuildComponent(reactor);
        }
        BuildComponentReactorComponent cooling = this.GetCooling();
        if (cooling != null)
        {
            cooling.SetCoolingOnOffFromExtern(this.WantBoolConsoleCooling.CurrentValue, NTTimeManager.NTTimeGame);
        }
        PlayerBuildComponentController.TryReInitBuildComponent(this);
    }

    #endregion State

    #region Destroy

    /// <summary>
    /// The partners forget this part; a reactor going away turns its core off.
    /// </summary>
    public override void DestroyBuildComponent(long timeStamp)
    {
        base.DestroyBuildComponent(timeStamp);
        BuildReactorManager.DisconnectReactorComponent(this);
        this.ReactorComponentConnector.Clear();
        this.ReactorCore.SetState(false, false);
    }

    #endregion Destroy
}
