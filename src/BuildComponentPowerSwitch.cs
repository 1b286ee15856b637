/*
 * Runs a power switch whose on/off flag comes from a wanted/current integer state and, for timer
 * switches, a 24-slot hourly schedule, and animates a lever toward one of two rotation limits.
 * Client edits change only the wanted values and queue a state update. The server copies wanted
 * into current in NTSetStateServer, recomputes the flag, rechecks power systems and broadcasts the
 * result, which clients apply in StateUpdateSetFromNTS. Init and Load both register the switch
 * with the power manager, and destroy unregisters it. UpdateCurrentState pushes the flag to the
 * images and the power manager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BuildComponentPowerSwitch : BuildComponent
{
    public BuildComponentPowerSwitch()
    {
        // rotationBorders.x (-45) is the on end and y (45) the off end, since an on switch rotates
        // down toward x.
        rotationBorders = new Vector2(-45f, 45f);
        // Starts at the on limit to match IsSwitchOn = true, so a new switch does not animate at
        // spawn.
        rotationSwitch = -45f;
        // At 450 per unit of NTTimeManager.DELTA, the 90-degree swing between the limits takes 0.2
        // units.
        rotationSpeed = 450f;
        WantTimeSchedule = new Tools.WantTimeSchedule();
        WantIntState = new Tools.WantInt();
        IsSwitchOn = true;
    }


    [SerializeField]
    MeshRenderer meshRendererImageBack;
    [SerializeField]
    MeshRenderer meshRendererImageOn;
    [SerializeField]
    MeshRenderer meshRendererImageOff;
    [SerializeField]
    Transform transformSwitch;
    [SerializeField]
    float rotationSwitch = -45f;
    [SerializeField]
    float rotationSpeed = 450f;
    public Tools.WantTimeSchedule WantTimeSchedule;
    public Tools.WantInt WantIntState;
    public bool IsSwitchOn;
    [SerializeField]
    public TYPE Type;

    public void InitBuildComponentPowerSwitch(long timeStamp)
    {
        // Twenty-four entries, one per hour as indexed in IsOnOnCurrentTime; all set to 1, so a
        // fresh schedule is on in every hour.
        WantTimeSchedule.Init(2, new List<int> {
            1, 1, 1, 1, 1, 1,
            1, 1, 1, 1, 1, 1,
            1, 1, 1, 1, 1, 1,
            1, 1, 1, 1, 1, 1,
        });
        // Timer switches start in the TIMER state so the schedule decides; default switches start
        // ON.
        WantIntState.Init((Type == TYPE.TIMER) ? (int)NTSettingsBase.BuildeComponentPowerSwitchState.TIMER : (int)NTSettingsBase.BuildeComponentPowerSwitchState.ON);

        // The flag is computed first so that UpdateCurrentState, after registration, reports the
        // right state to the power manager.
        this.IsSwitchOn = IsSwitchOnByType(timeStamp);



        MainManager.BuildingManager.BuildPowerManager.AddPowerSwitch(this);



        UpdateCurrentState();
        SetSwitchRotation();
    }

    public void Load(SaveBuildComponentPowerSwitch save)
    {
        // Gives the schedule its default 24 slots before the saved data is loaded over them.
        this.WantTimeSchedule.Init(2, new List<int> {
            1, 1, 1, 1, 1, 1,
            1, 1, 1, 1, 1, 1,
            1, 1, 1, 1, 1, 1,
            1, 1, 1, 1, 1, 1,
        });
        this.WantTimeSchedule.Load(save.WantTimeSchedule);
        this.WantIntState.Load(save.WantIntState);
        this.rotationSwitch = save.RotationSwitch;
        this.IsSwitchOn = save.IsSwitchOn;

        // Records with IsNewInit false carry the state as the IsOnWant and IsOnCurrent booleans;
        // they are mapped to ON or OFF and override the loaded WantIntState.
        if(!save.IsNewInit)
        {
            this.WantIntState.WantValue = save.IsOnWant ? (int)NTSettingsBase.BuildeComponentPowerSwitchState.ON : (int)NTSettingsBase.BuildeComponentPowerSwitchState.OFF;
            this.WantIntState.CurrentValue = save.IsOnCurrent ? (int)NTSettingsBase.BuildeComponentPowerSwitchState.ON : (int)NTSettingsBase.BuildeComponentPowerSwitchState.OFF;
        }

        // The lever is set straight to the saved angle instead of animating from the field
        // default.
        SetSwitchRotation();
        MainManager.BuildingManager.BuildPowerManager.AddPowerSwitch(this);
        UpdateCurrentState();
    }

    public SaveBuildComponentPowerSwitch Save()
    {
        // IsNewInit is always written as true, so loading this record keeps the WantIntState just
        // saved.
        return new SaveBuildComponentPowerSwitch
        {
            IsNewInit = true,
            IsSwitchOn = this.IsSwitchOn,
            WantTimeSchedule = this.WantTimeSchedule.Save(),
            WantIntState = this.WantIntState.Save(),
            RotationSwitch = this.rotationSwitch
        };
    }

    public override void DestroyBuildComponent(long timeStamp)
    {
        base.DestroyBuildComponent(timeStamp);
        // Unregisters from the power manager so it no longer counts this switch.
        MainManager.BuildingManager.BuildPowerManager.RemovePowerSwitch(this);
    }


    private void Update()
    {
        UpdateBuildComponentPowerSwitch();
    }
    private void UpdateBuildComponentPowerSwitch()
    {
        // Only the server re-evaluates timers each frame. When the current hour's result differs
        // from the flag, NTSetStateServer commits and broadcasts, and also commits any pending
        // wanted edits.
        if (Type == TYPE.TIMER && NTSettings.IsServer())
        {
            bool want = IsSwitchOn;
            bool current = IsSwitchOnByType(NTTimeManager.NTTimeGame);   // may be not the most efficent, seee NTSetStateServer()
            if(want != current)
            {
                NTSetStateServer();
            }
        }

        // The lever is already at its target limit, so the frame does nothing.
        if(IsSwitchOn && rotationSwitch <= rotationBorders.x)
        {
            return;
        }

        if(!IsSwitchOn && rotationSwitch >= rotationBorders.y)
        {
            return;
        }
        // Example: at DELTA 0.1 the lever moves 45 degrees, from 45 to 0 and then to -45; any
        // overshoot is clamped to the limit.
        if(IsSwitchOn)
        {
            rotationSwitch -= rotationSpeed * NTTimeManager.DELTA;
            if(rotationSwitch <= rotationBorders.x)
            {
                rotationSwitch = rotationBorders.x;
            }
        }
        else
        {
            rotationSwitch += rotationSpeed * NTTimeManager.DELTA;
            if (rotationSwitch >= rotationBorders.y)
            {
                rotationSwitch = rotationBorders.y;
            }
        }

        SetSwitchRotation();
    }

    /// <summary>
    /// DEFAULT is on only when the current state is ON. TIMER obeys an explicit ON or OFF. In the
    /// TIMER state it follows the schedule, but keeps the present flag while BCM reports power as
    /// not valid. Any other type counts as on.
    /// </summary>
    private bool IsSwitchOnByType(long timeStamp)
    {
        if(Type == TYPE.DEFAULT)
        {
            return WantIntState.CurrentValue == (int)NTSettingsBase.BuildeComponentPowerSwitchState.ON;
        }
        if(Type == TYPE.TIMER)    // timer time on
        {
            if(WantIntState.CurrentValue == (int)NTSettingsBase.BuildeComponentPowerSwitchState.ON)
            {
                return true;
            }
            if (WantIntState.CurrentValue == (int)NTSettingsBase.BuildeComponentPowerSwitchState.OFF)
            {
                return false;
            }
            if (!this.BCM.IsPowerValid())
            {
                return this.IsSwitchOn;
            }
            return IsOnOnCurrentTime(timeStamp);
        }
        return true;
    }

    /// <summary>
    /// The game hour at the timestamp indexes the 24-slot current schedule, and a slot value of 1
    /// means on.
    /// </summary>
    private bool IsOnOnCurrentTime(long timeStamp)
    {
        int hour = NTTimeManager.GetHourAtTimeStamp(timeStamp);
        return WantTimeSchedule.CurrentTimeSlots[hour] == 1;
    }

    private void SetSwitchRotation()
    {
        // The lever turns only about its local z axis.
        Vector3 euler = new Vector3(0, 0, rotationSwitch);
        transformSwitch.localRotation = Quaternion.Euler(euler);
    }

    /// <summary>
    /// new hides a TYPE member of the same name from the base class.
    /// </summary>
    public new enum TYPE
    {
        DEFAULT,
        TIMER
    }

    /// <summary>
    /// Changes only the wanted schedule and queues an update keyed by the identity ID. BCM is
    /// flagged while wanted differs from current; in instant-build mode on a server the change is
    /// committed at once.
    /// </summary>
    public void SetTimeScheduleStateClient(int index, int value)
    {
        this.WantTimeSchedule.SetWantValueOnIndex(index, value);
        MainManager.NetworkMainManager.NetworkStateUpdateManager.NTStateUpdateContollerBuildComponentPowerSwitch.AddStateUpdate(this.NTIdentity.ID, new NTS_StateUpdateBuildComponentPowerSwitch
        {
            NTIdentityIDBuildComponent = this.NTIdentity.ID,
            State = this.WantIntState.WantValue,
            TimeSchedule = this.WantTimeSchedule.ConvertToIntWantList(),
        });
        this.BCM.SetSwitchState(this.IsStateUpdateRequired());
        PlayerBuildComponentController.TryReInitBuildComponent(this);

        if (DebugSettings.IS_INSTANT_BUILD && NTSettings.IsServer())
        {
            NTSetStateServer();
        }
    }

    /// <summary>
    /// Same flow as the schedule setter, for the wanted state value.
    /// </summary>
    public void SetStateClient(int state)
    {
        this.WantIntState.WantValue = state;
        MainManager.NetworkMainManager.NetworkStateUpdateManager.NTStateUpdateContollerBuildComponentPowerSwitch.AddStateUpdate(this.NTIdentity.ID, new NTS_StateUpdateBuildComponentPowerSwitch
        {
            NTIdentityIDBuildComponent = this.NTIdentity.ID,
            State = state,
            TimeSchedule = WantTimeSchedule.ConvertToIntWantList(),
        });
        this.BCM.SetSwitchState(this.IsStateUpdateRequired());
        PlayerBuildComponentController.TryReInitBuildComponent(this);

        if (DebugSettings.IS_INSTANT_BUILD && NTSettings.IsServer())
        {
            NTSetStateServer();
        }
    }

    /// <summary>
    /// Receiving side of a queued update; it sets only wanted values, so the flag stays unchanged
    /// until the server commits.
    /// </summary>
    public void StateUpateFromNTS(NTS_StateUpdateBuildComponentPowerSwitch nts)
    {
        this.WantIntState.WantValue = nts.State;
        this.WantTimeSchedule.ConvertFromIntWantList(nts.TimeSchedule);
        this.BCM.SetSwitchState(this.IsStateUpdateRequired());
        PlayerBuildComponentController.TryReInitBuildComponent(this);

        if (DebugSettings.IS_INSTANT_BUILD && NTSettings.IsServer())
        {
            NTSetStateServer();
        }
    }

    /// <summary>
    /// Server commit: wanted becomes current and the flag is recomputed at the current game time.
    /// The broadcast carries the current values and the power system recheck result, and the power
    /// job update runs after it.
    /// </summary>
    public override void NTSetStateServer()
    {
        this.WantIntState.SetCurrentFromWant();
        this.WantTimeSchedule.SetCurrentFromWant();

        IsSwitchOn = IsSwitchOnByType(NTTimeManager.NTTimeGame);
        UpdateCurrentState();
        this.BCM.SetSwitchState(this.IsStateUpdateRequired());
        PlayerBuildComponentController.TryReInitBuildComponent(this);

        MainManager.NetworkMainManager.NetworkBuildComponentManager.SendBuildComponentPowerSwitchSetUpdateState(new NTS_BuildComponentPowerSwitchSetUpdateState
        {
            TimeStamp = NTTimeManager.NTTimeGame,
            NTIdentityIDBuildComponent = this.NTIdentity.ID,
            State = this.WantIntState.CurrentValue,
            TimeSchedule = this.WantTimeSchedule.ConvertToIntCurrentList(),
            NTS_PowerSystemStateChanges = MainManager.BuildingManager.BuildPowerManager.NTSRecheckPowerSystemsServer(true)
        });
        MainManager.BuildingManager.BuildPowerManager.ExectueJobUpdate();
    }

    /// <summary>
    /// Sets the current values directly and evaluates the flag at the server's timestamp, so a
    /// timer picks the same hour the server used. The server's power system changes are applied as
    /// well.
    /// </summary>
    public void StateUpdateSetFromNTS(NTS_BuildComponentPowerSwitchSetUpdateState nts)
    {
        this.WantIntState.CurrentValue = nts.State;
        this.WantTimeSchedule.ConvertFromIntCurrentList(nts.TimeSchedule);
        IsSwitchOn = IsSwitchOnByType(nts.TimeStamp);
        UpdateCurrentState();
        MainManager.BuildingManager.BuildPowerManager.NTSetPowerSystemsStateFromNTS(nts.NTS_PowerSystemStateChanges);
        this.BCM.SetSwitchState(this.IsStateUpdateRequired());
        PlayerBuildComponentController.TryReInitBuildComponent(this);
    }

    /// <summary>
    /// True while any wanted value has not yet been committed to current.
    /// </summary>
    public override bool IsStateUpdateRequired()
    {
        return WantIntState.IsChange() || WantTimeSchedule.IsChange();
    }
    /// <summary>
    /// The on and off images show only when the component is visible, and they are mutually
    /// exclusive. The power manager gets the new flag, and the sound is skipped in instant-build
    /// mode.
    /// </summary>
    void UpdateCurrentState()
    {
        this.meshRendererImageOn.enabled = this.IsSwitchOn && BuildComponentTransparentConroller.IsVisible;
        this.meshRendererImageOff.enabled = false == this.IsSwitchOn && BuildComponentTransparentConroller.IsVisible;
        MainManager.BuildingManager.BuildPowerManager.ChangePowerSwitchState(this, this.IsSwitchOn);
        this.BCM.SetSwitchState(this.IsStateUpdateRequired());
        PlayerBuildComponentController.TryReInitBuildComponent(this);

        if(false == DebugSettings.IS_INSTANT_BUILD)
        {
            AudioKeys.Play("aui_terrainjob_switchstate", this.BuildComponentStatusController.GetAimMiddlePosition());
        }
    }

    /// <summary>
    /// Re-derives all three image renderers from the visibility and the flag after the base reset.
    /// </summary>
    public override void ResetTransparency()
    {
        base.ResetTransparency();
        meshRendererImageOn.enabled = IsSwitchOn && BuildComponentTransparentConroller.IsVisible;
        meshRendererImageOff.enabled = IsSwitchOn == false && BuildComponentTransparentConroller.IsVisible;
        meshRendererImageBack.enabled = BuildComponentTransparentConroller.IsVisible;
    }

    /// <summary>
    /// Boolean want/current pair; both start true, so IsChange is false until WantValue is changed.
    /// </summary>
    public class WantBool
    {
        public bool CurrentValue = true;
        public bool WantValue = true;

        public bool IsChange()
        {
            return (CurrentValue == WantValue) == false;
        }

        public void SetCurrentFromWant()
        {
            this.CurrentValue = this.WantValue;
        }
    }
}
