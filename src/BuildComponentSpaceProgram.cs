using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The space program of a colony, the end goal of a game: three modules are researched and built
/// (thrusters, supply module, cockpit), the ship is refuelled and loaded, tested, a crew is chosen
/// and the ship launches. State is the current step (AIEndEventManager.SP_STATE); the end event and
/// its info panel read it and the parts below. Each owner has at most one, registered with
/// AIEndEventManager while it stands.
/// </summary>
public class BuildComponentSpaceProgram : BuildComponent
{
    /// <summary>
    /// One module of the ship: what it is (PSI) and how many of its build steps are done.
    /// </summary>
    public class SPBuildModuleInfo
    {
        public PSIBuildSpaceProgramBuildModuleInfo PSI = new PSIBuildSpaceProgramBuildModuleInfo();
        public int BuildStepsDone;

        public SPBuildModuleInfo(PSIBuildSpaceProgramBuildModuleInfo psi)
        {
            if (psi != null)
            {
                PSI = psi;
            }
        }

        public bool IsBuilt()
        {
            return BuildStepsDone >= PSI.BuildSteps;
        }

        /// <summary>
        /// The module can be built once its tech is researched by the owner.
        /// </summary>
        public bool IsResearched(int ownerID)
        {
            AIPlayer aiPlayer = AIPlayerManager.GetAIPlayer(ownerID);
            return aiPlayer != null && aiPlayer.ResearchedTechIDs.Contains(PSI.RelatedTechID);
        }

        /// <summary>
        /// Adds done build steps, never more than the module has.
        /// </summary>
        public void AddBuildSteps(int steps)
        {
            BuildStepsDone = Mathf.Clamp(BuildStepsDone + steps, 0, PSI.BuildSteps);
        }
    }

    /// <summary>
    /// Refuelling and loading: one BCIB slot per required item, fuel for the thrusters and
    /// supplies for the supply module.
    /// </summary>
    public class SPRefuelInfo
    {
        public PSIBuildSpaceProgramRefuelInfo PSI = new PSIBuildSpaceProgramRefuelInfo();
        public BCIB BCIB = new BCIB();

        public SPRefuelInfo(PSIBuildSpaceProgramRefuelInfo psi)
        {
            if (psi != null)
            {
                PSI = psi;
            }
            List<PSIItemUnit> required = new List<PSIItemUnit>(PSI.RequiredItemUnitsThrusters);
            required.AddRange(PSI.RequiredItemUnitsSupplies);
            BCIB.ReInit(required);
        }

        /// <summary>
        /// True when the item is fuel of the thrusters.
        /// </summary>
        public bool IsItemTruster(ItemResource item)
        {
            return ContainsItem(PSI.RequiredItemUnitsThrusters, item);
        }

        /// <summary>
        /// True when the item is a supply loaded into the supply module.
        /// </summary>
        public bool IsItemSupply(ItemResource item)
        {
            return ContainsItem(PSI.RequiredItemUnitsSupplies, item);
        }

        public bool IsRefuelled()
        {
            return BCIB.IsFull;
        }

        private static bool ContainsItem(List<PSIItemUnit> itemUnits, ItemResource item)
        {
            if (item == null)
            {
                return false;
            }
            foreach (PSIItemUnit itemUnit in itemUnits)
            {
                if (itemUnit.IDItem == item.PSIItem.ID)
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// What a test launch needs: a tech researched and a build component of a kind standing, both
    /// of the owner. TestsDone counts the finished tests (three in all).
    /// </summary>
    public class SPTestPrepareInfo
    {
        public const int TEST_COUNT = 3;

        public PSIBuildSpaceProgramTestPrepareInfo PSI = new PSIBuildSpaceProgramTestPrepareInfo();
        public BuildComponentSpaceProgram BuildComponentSpaceProgram;
        public int TestsDone;

        public SPTestPrepareInfo(BuildComponentSpaceProgram buildComponentSpaceProgram, PSIBuildSpaceProgramTestPrepareInfo psi)
        {
            BuildComponentSpaceProgram = buildComponentSpaceProgram;
            if (psi != null)
            {
                PSI = psi;
            }
        }

        public bool IsStartTestPhaseValid()
        {
            int ownerID = BuildComponentSpaceProgram.NTIdentity.OwnerID;
            AIPlayer aiPlayer = AIPlayerManager.GetAIPlayer(ownerID);
            if (aiPlayer == null || !aiPlayer.ResearchedTechIDs.Contains(PSI.RelatedTechID))
            {
                return false;
            }
            if (MainManager.BuildingManager == null)
            {
                return false;
            }
            foreach (BuildComponent buildComponent in MainManager.BuildingManager.BuildComponentsAll)
            {
                if (buildComponent != null &&
                    buildComponent.NTIdentity.OwnerID == ownerID &&
                    buildComponent.ItemBuildComponent != null &&
                    buildComponent.ItemBuildComponent.PSIItem.ID == PSI.RelatedBuildComponentID &&
                    !BMF.IsBCDestroyed(buildComponent))
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// One seat of the crew: where the colonist sits (TransformPosition), who sits there and the
    /// lock that keeps the seat for him.
    /// </summary>
    [Serializable]
    public class SPNpcsInfo
    {
        [SerializeField]
        public Transform TransformPosition;
        public TProgressLock ProgressLockNpc = new TProgressLock();
        public BuildComponentSpaceProgram BuildComponentSpaceProgram;
        public Npc ReferencedNpc;
        public int Index;

        public void Init(BuildComponentSpaceProgram buildComponentSpaceProgram, int index)
        {
            BuildComponentSpaceProgram = buildComponentSpaceProgram;
            Index = index;
        }

        public bool IsLinked()
        {
            return ReferencedNpc != null;
        }

        /// <summary>
        /// Seats or unseats the colonist (his spaceship job); a null space program clears his seat
        /// without touching any lock, as BedNpcSlot.TryLinkToBedDirect does for beds.
        /// </summary>
        public static void TryLinkToSlotDirect(Npc npc, BuildComponentSpaceProgram buildComponentSpaceProgram, bool isLinked, int slotIndex)
        {
            if (npc == null)
            {
                return;
            }

            if (buildComponentSpaceProgram == null)
            {
                npc.NpcStatusController.SPNpcSlot = null;
                return;
            }

            List<SPNpcsInfo> seats = buildComponentSpaceProgram.SPNpcsInfoAll.SPNpcsInfos;
            if (isLinked)
            {
                if (seats.Count == 0)
                {
                    return;
                }
                if (slotIndex < 0 || slotIndex >= seats.Count)
                {
                    slotIndex = 0;
                }
                SPNpcsInfo seat = seats[slotIndex];
                npc.NpcStatusController.SPNpcSlot = seat;
                seat.ReferencedNpc = npc;
                if (!seat.ProgressLockNpc.IsLocked())
                {
                    seat.ProgressLockNpc.SetLockedNT(npc, true, npc.NTIdentity.OwnerID);
                }
            }
            else
            {
                SPNpcsInfo seat = npc.NpcStatusController.SPNpcSlot;
                if (seat == null)
                {
                    return;
                }
                if (!BMF.IsBCDestroyed(seat.BuildComponentSpaceProgram) && seat.ProgressLockNpc.GetReferencedObject() == npc)
                {
                    seat.ProgressLockNpc.SetLockedNT(npc, false, npc.NTIdentity.OwnerID);
                }
                if (seat.ReferencedNpc == npc)
                {
                    seat.ReferencedNpc = null;
                }
                npc.NpcStatusController.SPNpcSlot = null;
            }
        }
    }

    /// <summary>
    /// All seats of the ship.
    /// </summary>
    [Serializable]
    public class SPNpcsInfoAllInfo
    {
        [SerializeField]
        public List<SPNpcsInfo> SPNpcsInfos = new List<SPNpcsInfo>();

        public void Init(BuildComponentSpaceProgram buildComponentSpaceProgram)
        {
            for (int i = 0; i < SPNpcsInfos.Count; i++)
            {
                SPNpcsInfos[i].Init(buildComponentSpaceProgram, i);
            }
        }

        /// <summary>
        /// The ship may launch once at least one seat holds a living colonist.
        /// </summary>
        public bool IsLaunchSpaceShipValid()
        {
            foreach (SPNpcsInfo seat in SPNpcsInfos)
            {
                if (seat.ReferencedNpc != null && !seat.ReferencedNpc.NpcStatusController.IsDead())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Unseats every colonist (the ship is gone).
        /// </summary>
        public void UnlinkAll()
        {
            foreach (SPNpcsInfo seat in SPNpcsInfos)
            {
                if (seat.ReferencedNpc != null)
                {
                    SPNpcsInfo.TryLinkToSlotDirect(seat.ReferencedNpc, null, false, seat.Index);
                    seat.ReferencedNpc = null;
                }
                seat.ProgressLockNpc.SetLockedNT(null, false, -1);
            }
        }
    }

    public AIEndEventManager.SP_STATE State = AIEndEventManager.SP_STATE.NULL;

    /// <summary>
    /// A paused program takes no work from colonists.
    /// </summary>
    public bool IsPaused;

    /// <summary>
    /// Set once the player launches the ship after the crew is chosen.
    /// </summary>
    public bool IsLaunched;

    public SPBuildModuleInfo SPBuildModuleInfoThrusters;
    public SPBuildModuleInfo SPBuildModuleInfoSupplyModule;
    public SPBuildModuleInfo SPBuildModuleInfoCockpit;
    public SPRefuelInfo SPRefuelInfoAll;
    public SPTestPrepareInfo SPTestPrepareInfoAll;

    [SerializeField]
    public SPNpcsInfoAllInfo SPNpcsInfoAll = new SPNpcsInfoAllInfo();

    public ItemBuildComponentSpaceProgram ItemBuildComponentSpaceProgram
    {
        get
        {
            return this.ItemBuildComponent as ItemBuildComponentSpaceProgram;
        }
    }

    /// <summary>
    /// Fresh program: the modules, refuelling and tests from the item, the seats from the prefab,
    /// then the owner's registration, the first step and (host) the owner's end event.
    /// </summary>
    public void InitBuildComponentSpaceProgram()
    {
        PSIBuildSpaceProgramInfo psi = this.ItemBuildComponentSpaceProgram != null ? this.ItemBuildComponentSpaceProgram.PSIBuildSpaceProgramInfo : new PSIBuildSpaceProgramInfo();
        this.SPBuildModuleInfoThrusters = new SPBuildModuleInfo(psi.PSIBuildSpaceProgramBuildModuleInfoThrusters);
        this.SPBuildModuleInfoSupplyModule = new SPBuildModuleInfo(psi.PSIBuildSpaceProgramBuildModuleInfoSupplyModule);
        this.SPBuildModuleInfoCockpit = new SPBuildModuleInfo(psi.PSIBuildSpaceProgramBuildModuleInfoCockpit);
        this.SPRefuelInfoAll = new SPRefuelInfo(psi.PSIBuildSpaceProgramRefuelUpInfo);
        this.SPTestPrepareInfoAll = new SPTestPrepareInfo(this, psi.PSIBuildSpaceProgramTestPrepareInfo);
        this.SPNpcsInfoAll.Init(this);
        this.IsPaused = false;
        this.IsLaunched = false;

        AIEndEventManager.RegisterBuildComponentSpaceProgram(this.NTIdentity.OwnerID, this);
        RecalculateState();
        if (NTSettings.IsServer())
        {
            AIEventManager.TryAddAIEventEndEventServer(this.NTIdentity.OwnerID);
        }
    }

    /// <summary>
    /// Host: the colonist chosen in the end event's crew pop-up takes the first free seat (his
    /// spaceship off state, sent to all).
    /// </summary>
    public void LinkNpcServer(NTS_BuildComponentLinkNpc nts)
    {
        Npc npc = NTIdentityManager.GetObjectAs<Npc>(nts.NTIdentityIDNpc);
        SPNpcsInfo seat = this.SPNpcsInfoAll.SPNpcsInfos.Find(x => !x.IsLinked());
        if (npc == null || seat == null || npc.NpcStatusController.SPNpcSlot != null)
        {
            return;
        }
        CreatureJobOffState.SendCreateJobServer(npc, this, seat.Index, CreatureJobOffState.TYPE.SPACESHIP);
        Log.Writeln(Log.INFO, npc.CreatureControlInfo.GetFullName() + " sits in seat " + seat.Index + " of " + this.ItemBuildComponent.PSIItem.Title);
    }

    /// <summary>
    /// The step follows from the progress: each module in turn, refuelling, the three tests, the
    /// crew, and the launch.
    /// </summary>
    public void RecalculateState()
    {
        if (this.SPBuildModuleInfoThrusters == null)
        {
            this.State = AIEndEventManager.SP_STATE.NULL;
        }
        else if (!this.SPBuildModuleInfoThrusters.IsBuilt())
        {
            this.State = AIEndEventManager.SP_STATE.BUILD_THRUSTERS;
        }
        else if (!this.SPBuildModuleInfoSupplyModule.IsBuilt())
        {
            this.State = AIEndEventManager.SP_STATE.BUILD_SUPPLYMODULE;
        }
        else if (!this.SPBuildModuleInfoCockpit.IsBuilt())
        {
            this.State = AIEndEventManager.SP_STATE.BUILD_COCKPIT;
        }
        else if (!this.SPRefuelInfoAll.IsRefuelled())
        {
            this.State = AIEndEventManager.SP_STATE.REFUEL_SPACESHIP;
        }
        else if (this.SPTestPrepareInfoAll.TestsDone < SPTestPrepareInfo.TEST_COUNT)
        {
            this.State = AIEndEventManager.SP_STATE.START_TEST_0 + this.SPTestPrepareInfoAll.TestsDone;
        }
        else if (!this.IsLaunched)
        {
            this.State = AIEndEventManager.SP_STATE.CHOOSE_CREW;
        }
        else
        {
            this.State = AIEndEventManager.SP_STATE.LAUNCH_SPACESHIP;
        }
    }

    /// <summary>
    /// The pause state sent by the program's owner.
    /// </summary>
    public void NTStateUpdateFromNTS(NTS_StateUpdateBuildComponentSpaceProgram nts)
    {
        this.IsPaused = nts.IsPaused;
        PlayerBuildComponentController.TryReInitBuildComponent(this);
    }

    /// <summary>
    /// The crew leaves its seats and the owner no longer has a space program.
    /// </summary>
    public override void DestroyBuildComponent(long timeStamp)
    {
        base.DestroyBuildComponent(timeStamp);
        this.SPNpcsInfoAll.UnlinkAll();
        AIEndEventManager.UnregisterBuildComponentSpaceProgram(this.NTIdentity.OwnerID, this);
    }
}
