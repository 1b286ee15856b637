/*
 * Bed build component with NPC slots, a bed type and a comfort type, kept in sync over the
 * network. Client requests set a waiting-for-server flag that blocks further requests, send a
 * message and refresh the UI. The server handlers validate the request, apply it through the
 * private LinkNpc or NT_ChangeType, and rebroadcast it. The client handlers clear the flag and
 * apply the same change. LinkNpc keeps each slot and its NPC pointing at each other and rechecks
 * NPC expectations for the old occupant, the new occupant and the bed. A type change, destruction
 * and NPC death clear these links on both sides in the same way.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuildComponentBed : BuildComponent {

    /// <summary>
    /// GetBedTypeSectionByKey matches these names after upper-casing the key; a change to or from
    /// HOSPITAL triggers a hospital-room recheck in NT_ChangeType.
    /// </summary>
    public enum BED_TYPE { NORMAL, GUEST, HOSPITAL }

    public enum COMFORT_TYPE { CHEAP, NORMAL}

    /// <summary>
    /// Sent as a byte in the network message; LinkNpc picks its log message from it, and NULL logs
    /// nothing.
    /// </summary>
    public enum AUTO_ASSIGN_TYPE { NULL = 0, SELF = 1, OTHER = 2, MOVE = 3}

    /// <summary>
    /// Network messages carry an index into this list; IsDoubleBed treats exactly two slots as a
    /// double bed.
    /// </summary>
    [SerializeField]
    public List<BedNpcSlot> BedSlots = new List<BedNpcSlot>();

    public BuildBedTypeController BuildBedTypeController = new BuildBedTypeController();

    /// <summary>
    /// Upper-cases the key before parsing, e.g. "guest" gives GUEST; any exception, such as an
    /// unknown name or a null key failing on ToUpper, falls back to NORMAL.
    /// </summary>
    public static BED_TYPE GetBedTypeSectionByKey(string key)
    {
        try
        {
            return (BED_TYPE)System.Enum.Parse(typeof(BED_TYPE), key.ToUpper());
        }
        catch
        {
            return BED_TYPE.NORMAL;
        }

    }
    
    /// <summary>
    /// Gives each slot its back-reference and index, then applies the material for the current
    /// Type; Load calls this after setting Type, so materials follow the loaded value.
    /// </summary>
    public void InitBuildComponentBed()
    {
        for (int i = 0; i < BedSlots.Count; i++)
        {
            BedSlots[i].Init(this, i);
        }

        // The as-cast yields null when the item is not an ItemBuildComponentBed, and that null is
        // what reaches the material lookup.
        BuildBedTypeController.SetMaterialbyType(ItemBuildComponent as ItemBuildComponentBed, Type); 
    }

    public BED_TYPE Type;

    public COMFORT_TYPE ComfortType = COMFORT_TYPE.NORMAL;

    /// <summary>
    /// Only Type goes into the save object; slot links are not part of it.
    /// </summary>
    public SaveBuildComponentBed Save()
    {
        return new SaveBuildComponentBed()
        {
            Type = Type
        };
    }

    public void Load(SaveBuildComponentBed save)
    {
        Type = save.Type;
        InitBuildComponentBed();
    }

    //NTSync
    //wfsv
    private bool isWFSV = false;

    public void SetIsWFSV(bool isWaiting)
    {
        isWFSV = isWaiting;
    }

    public bool IsWFSV()
    {
        return isWFSV;
    }

    //NPC-LINKING
    public void SendLinkNpc(Npc npc, int slotIndex)
    {
        // A second request while one is pending is dropped without any message.
        if (IsWFSV())
        {
            return;
        }

        SetIsWFSV(true);

        NTS_BuildComponentLinkNpc nts = new NTS_BuildComponentLinkNpc();
        nts.NTIdentityIDBuildComponent = NTIdentity.ID;
        nts.SlotIndex = slotIndex;
        // An NPC ID of -1 asks the server to clear the slot.
        nts.NTIdentityIDNpc = npc == null ? -1 : npc.NTIdentity.ID;

        MainManager.NetworkMainManager.NetworkBuildComponentManager.SendBuildComponentLinkNpcClient(nts);

        // Refreshes the bed's UI right away; the link itself is applied only when the server reply
        // reaches LinkNpcClient.
        PlayerBuildComponentController.TryReInitBuildComponent(this);
    }

    public bool LinkNpcServer(NTS_BuildComponentLinkNpc nts)
    {
        SetIsWFSV(false);

        Npc npc = null;

        // The server stamps the message with its game time, so clients apply the link with the
        // same time stamp.
        nts.TimeStamp = NTTimeManager.NTTimeGame;

        // Rejects out-of-range slots here, because LinkNpc indexes BedSlots without checking.
        if (nts.SlotIndex < 0 || nts.SlotIndex >= BedSlots.Count)
        {
            return false;
        }

        if(nts.NTIdentityIDNpc != -1)
        {
            //get and check if paramater match
            npc = NTIdentityManager.GetObjectAs<Npc>(nts.NTIdentityIDNpc);
            if (npc == null)
            {
                return false;
            }

            // An NPC owned by another player is accepted only if it is in a love relationship with
            // this bed's owner.
            if(npc.NTIdentity.OwnerID != NTIdentity.OwnerID && !npc.NpcRelationShipController.NpcRelationShipPartnerController.IsInLoveRelationShipWithOwner(NTIdentity.OwnerID))
            {
                return false;
            }

            if(npc.NpcStatusController.IsDead())
            {
                return false;
            }
        }

        

        // With an NPC ID of -1, npc stays null and LinkNpc only clears the slot.
        LinkNpc(npc, nts.SlotIndex, AUTO_ASSIGN_TYPE.NULL, nts.TimeStamp);

        MainManager.NetworkMainManager.NetworkBuildComponentManager.SendBuildComponentLinkNpcServer(nts);

        return true;
    }

    /// <summary>
    /// Server-side auto assignment: builds the message itself, applies it locally and broadcasts
    /// it, without the validation of LinkNpcServer and without touching the waiting flag; npc must
    /// not be null because its ID is read.
    /// </summary>
    public void LinkNpcAutoServer(Npc npc, int slotIndex, AUTO_ASSIGN_TYPE autoAssign)
    {
        NTS_BuildComponentLinkNpc nts = new NTS_BuildComponentLinkNpc();
        nts.NTIdentityIDBuildComponent = NTIdentity.ID;
        nts.SlotIndex = slotIndex;
        nts.NTIdentityIDNpc = npc.NTIdentity.ID;
        nts.AutoAssignType = (byte)autoAssign;
        nts.TimeStamp = NTTimeManager.NTTimeGame;

        // Casting through the byte field means the local link uses the same value the clients will
        // receive.
        LinkNpc(npc, slotIndex, (AUTO_ASSIGN_TYPE)nts.AutoAssignType, nts.TimeStamp);

        MainManager.NetworkMainManager.NetworkBuildComponentManager.SendBuildComponentLinkNpcServer(nts);
    }

    public void LinkNpcClient(NTS_BuildComponentLinkNpc nts)
    {
        SetIsWFSV(false);

        // The client applies the server message as it is; -1 means clear the slot.
        Npc npc = nts.NTIdentityIDNpc == -1 ? null : NTIdentityManager.GetObjectAs<Npc>(nts.NTIdentityIDNpc);
        LinkNpc(npc, nts.SlotIndex, (AUTO_ASSIGN_TYPE)nts.AutoAssignType, nts.TimeStamp);
    }

    //moveManager link
    public void LinkNpcMove(Npc npc, int slotIndex, long timeStamp)
    {
        // MOVE makes LinkNpc write the move log message for the main owner's NPC.
        LinkNpc(npc, slotIndex, AUTO_ASSIGN_TYPE.MOVE, timeStamp);
    }

    /// <summary>
    /// Keeps links one-to-one in two steps. First the slot's current NPC is detached and its
    /// expectations rechecked. Then the new NPC is detached from any previous slot and linked to
    /// this one on both sides. A null npc just empties the slot. slotIndex must be valid; only
    /// LinkNpcServer checks it.
    /// </summary>
    private void LinkNpc(Npc npc, int slotIndex, AUTO_ASSIGN_TYPE autoAssign, long timeStamp)
    {
        if(BedSlots[slotIndex].ReferencedNpc != null)
        {
            BedSlots[slotIndex].ReferencedNpc.NpcStatusController.BedNpcSlotLinked = null;
            NpcExpectationManager.ReCheckNpcExpectationsBed(BedSlots[slotIndex].ReferencedNpc, timeStamp);
            BedSlots[slotIndex].ReferencedNpc = null;
        }

        if (npc != null)
        {
            // Empties the NPC's previous slot so it no longer refers to this NPC, including a move
            // between the two slots of the same bed.
            if(npc.NpcStatusController.BedNpcSlotLinked != null)
            {
                npc.NpcStatusController.BedNpcSlotLinked.ReferencedNpc = null;
            }

            npc.NpcStatusController.BedNpcSlotLinked = BedSlots[slotIndex];
            BedSlots[slotIndex].ReferencedNpc = npc;
            NpcExpectationManager.ReCheckNpcExpectationsBed(npc, timeStamp);
        }

        // The bed-level recheck runs after both sides of the link are updated.
        NpcExpectationManager.ReCheckNpcExpectationsFromBed(this, timeStamp);

        PlayerBuildComponentController.TryReInitBuildComponent(this);		
        // Log messages appear only for NPCs of the main owner; SELF, OTHER and MOVE each have
        // their own text, and NULL logs nothing.
        if (npc != null && npc.NTIdentity.IsMainOwner())
        {
            if(autoAssign == AUTO_ASSIGN_TYPE.SELF)
            {
                LogInfo.AddMsgLinkedPosition(LanguageManager.CreateMsg("ui_ingame_logmsg_colonist_autoassign_bed", new LMColorMsg[] { new LMColorMsg(npc.CreatureControlInfo.FirstName, MainManager.Constants.COLOR_LM_YELLOW) }), this);          
            }
            else if(autoAssign == AUTO_ASSIGN_TYPE.OTHER)
            {
                LogInfo.AddMsgLinkedPosition(LanguageManager.CreateMsg("ui_ingame_logmsg_colonist_autoassign_bed2", new LMColorMsg[] { new LMColorMsg(npc.CreatureControlInfo.FirstName, MainManager.Constants.COLOR_LM_YELLOW) }), this);
            }

            if(autoAssign == AUTO_ASSIGN_TYPE.MOVE)
            {
                LogInfo.AddMsgLinkedPosition(LanguageManager.CreateMsg("ui_ingame_logmsg_colonist_autoassign_move", new LMColorMsg[] { new LMColorMsg(npc.CreatureControlInfo.FirstName, MainManager.Constants.COLOR_LM_YELLOW) }), this);
            }
        }
    }

    /// <summary>
    /// Empties every slot, clearing each NPC's back link and rechecking its expectations with the
    /// current game time.
    /// </summary>
    public void UnlinkFromModeChange(long timeStamp)
    {
        for (int i = 0; i < BedSlots.Count; i++)
        {
            if (BedSlots[i].ReferencedNpc != null)
            {
                BedSlots[i].ReferencedNpc.NpcStatusController.BedNpcSlotLinked = null;
                NpcExpectationManager.ReCheckNpcExpectationsBed(BedSlots[i].ReferencedNpc, NTTimeManager.NTTimeGame);
                BedSlots[i].ReferencedNpc = null;
            }
        }
    }

    /// <summary>
    /// After the base destroy, every NPC holding a slot lock gets this bed's terrain block recorded
    /// in its stay controller. Then all slot links are cleared on both sides, the slots are
    /// destroyed, and bed-level expectations are rechecked.
    /// </summary>
    public override void DestroyBuildComponent(long timeStamp)
    {
        base.DestroyBuildComponent(timeStamp);

        for (int i = 0; i < BedSlots.Count; i++)
        {
            // Only lock holders that are Creatures get the terrain block recorded; other holders
            // are skipped.
            if(BedSlots[i].ProgressLockNpc.IsLocked() && BedSlots[i].ProgressLockNpc.GetReferencedObject() is Creature)
            {
                Creature.TryGetStatusControllerOfCreature((Creature)BedSlots[i].ProgressLockNpc.GetReferencedObject()).StatusStayController.TerrainBlockAfterBedDestroyed = TerrainBlock;
            }

            if (BedSlots[i].ReferencedNpc != null)
            {
                BedSlots[i].ReferencedNpc.NpcStatusController.BedNpcSlotLinked = null;
                NpcExpectationManager.ReCheckNpcExpectationsBed(BedSlots[i].ReferencedNpc, NTTimeManager.NTTimeGame);
                BedSlots[i].ReferencedNpc = null;
            }
        }

        // Slots are destroyed in a second pass, after every link has been cleared.
        for (int i = 0; i < BedSlots.Count; i++)
        {
            BedSlots[i].Destroy();
        }

        NpcExpectationManager.ReCheckNpcExpectationsFromBed(this, timeStamp);
    }

    /// <summary>
    /// Clears a dead NPC's slot link on both sides and rechecks its bed; bedComponent stays null
    /// when the NPC had no linked slot.
    /// </summary>
    public static void UnlinkOnDie(Npc npc, long timeStamp)
    {
        BuildComponentBed bedComponent = null;
        if (npc.NpcStatusController.BedNpcSlotLinked != null)
        {
            bedComponent = npc.NpcStatusController.BedNpcSlotLinked.BuildComponent;
            npc.NpcStatusController.BedNpcSlotLinked.ReferencedNpc = null;
            npc.NpcStatusController.BedNpcSlotLinked = null;
            NpcExpectationManager.ReCheckNpcExpectationsFromBed(bedComponent, timeStamp);
        }

        PlayerBuildComponentController.TryReInitBuildComponent(bedComponent);
    }

    //nts
    public void InValidFromNTS(NTS_BuildComponentBedLinkNpcInvalid nts)
    {
        // The server rejected the request, so the waiting flag is cleared to allow a new request,
        // the UI is refreshed and a network error is logged.
        SetIsWFSV(false);

        PlayerBuildComponentController.TryReInitBuildComponent(this);

        Log.Writeln(Log.NTERR, "BuildComponentBed - JobAction Invalid");
    }

    /// <summary>
    /// Returns the first do-action block that has a nav level; if none has one, it falls back to
    /// the first entry, so the list must not be empty.
    /// </summary>
    public TerrainBlock GetTerrainBlockAroundBed()
    {
        foreach (TerrainBlocKNpcJobAction tbNpcJBuild in TerrainBlockBuildResultInfo.TerrainBlockNpcJobActionsDo)
        {
            if (tbNpcJBuild.TerrainBlock.TerrainNavLevel == null)
            {
                continue;
            }
            return tbNpcJBuild.TerrainBlock;
        }

        return TerrainBlockBuildResultInfo.TerrainBlockNpcJobActionsDo[0].TerrainBlock;
    }

    /// <summary>
    /// Maps a bed type to its position in the item's type list; an unlisted type gives 0, e.g. with
    /// [NORMAL, HOSPITAL], HOSPITAL gives 1 and GUEST gives 0.
    /// </summary>
    public int GetIndexOfBedType(BED_TYPE bedType)
    {
        for (int i = 0; i < ((ItemBuildComponentBed)ItemBuildComponent).PSIBuildBedInfo.PSIBedTypeInfos.Count; i++)
        {
            if (((ItemBuildComponentBed)ItemBuildComponent).PSIBuildBedInfo.PSIBedTypeInfos[i].BedType == bedType)
            {
                return i;
            }
        }
        return 0;
    }

    /// <summary>
    /// Inverse of GetIndexOfBedType; index must lie within the item's type list.
    /// </summary>
    public BED_TYPE GetBedTypeOfindex(int index)
    {
        return ((ItemBuildComponentBed)ItemBuildComponent).PSIBuildBedInfo.PSIBedTypeInfos[index].BedType;
    }

    //CHANGE BED TYPE

    public void NT_SendChangeTypeClient(int index)
    {
        if (IsWFSV())
        {
            return;
        }

        // Choosing the type that is already active sends nothing.
        if (index == GetIndexOfBedType(Type))
        {
            return;
        }

        SetIsWFSV(true);

        // Only the bed's ID and the new type, as a byte, are sent.
        NTS_BuildComponentBedChangeType nts = new NTS_BuildComponentBedChangeType()
        {
            NTIdentityIDBuildComponent = NTIdentity.ID,
            Type = (byte)GetBedTypeOfindex(index)

        };

        MainManager.NetworkMainManager.NetworkBuildComponentManager.SendBuildComponentBedChangeTypeClient(nts);

        PlayerBuildComponentController.TryReInitBuildComponent(this);
    }

    public void NT_ChangeTypeServer(NTS_BuildComponentBedChangeType nts)
    {
        SetIsWFSV(false);

        NT_ChangeType(nts);

        MainManager.NetworkMainManager.NetworkBuildComponentManager.SendBuildComponentBedChangeTypeServer(nts);
    }

    public void NT_ChangeTypeClient(NTS_BuildComponentBedChangeType nts)
    {
        SetIsWFSV(false);

        NT_ChangeType(nts);
    }

    /// <summary>
    /// Applies the new type by updating the materials and emptying all slots, and rechecks hospital
    /// rooms when the change involves HOSPITAL.
    /// </summary>
    private void NT_ChangeType(NTS_BuildComponentBedChangeType nts)
    {
        BED_TYPE btOld = this.Type;

        Type = (BED_TYPE)nts.Type;

        BuildBedTypeController.SetMaterialbyType(ItemBuildComponent as ItemBuildComponentBed, Type);

        UnlinkFromModeChange(nts.TimeStamp);

        // E.g. NORMAL to HOSPITAL or HOSPITAL to GUEST triggers the recheck; NORMAL to GUEST does
        // not.
        if(btOld == BED_TYPE.HOSPITAL || Type == BED_TYPE.HOSPITAL)
        {
            NpcExpectationManager.RecheckAllExpectationsHospitalRoomFromBuildRoomManager(NTTimeManager.NTTimeGame);
        }

        PlayerBuildComponentController.TryReInitBuildComponent(this);
    }

    /// <summary>
    /// The server builds the unlink message, applies it locally and broadcasts it; npc must not be
    /// null because its ID is read.
    /// </summary>
    public void NT_UnlinkNpcOnSlotServer(Npc npc, int slotindex)
    {
        NTS_BuildComponentBedUnlinkNpcOnSlot nts = new NTS_BuildComponentBedUnlinkNpcOnSlot()
        {
            NTIdentityIDBuildComponent = NTIdentity.ID,
            NTIdentityIDNpc = npc.NTIdentity.ID,
            SlotIndex = slotindex
        };

        NT_UnlinkNpcOnSlot(nts);
        MainManager.NetworkMainManager.NetworkBuildComponentManager.SendBuildComponentBedUnlinkNpcOnSlotServer(nts);
    }

    public void NT_UnlinkNpcOnSlotClient(NTS_BuildComponentBedUnlinkNpcOnSlot nts)
    {
        NT_UnlinkNpcOnSlot(nts);
    }

    public void NT_UnlinkNpcOnSlot(NTS_BuildComponentBedUnlinkNpcOnSlot nts)
    {
        // Both server and client resolve the NPC by ID and pass it with false and the slot index
        // to BedNpcSlot.TryLinkToBedOutside.
        Npc npc = NTIdentityManager.GetObjectAs<Npc>(nts.NTIdentityIDNpc);
        BedNpcSlot.TryLinkToBedOutside(npc, this, false, nts.SlotIndex);
    }

    public bool IsDoubleBed()
    {
        return BedSlots.Count == 2;
    }

    /// <summary>
    /// True when no slot lock is held; with no slots at all it also returns true.
    /// </summary>
    public bool IsDoubleBedFree()
    {
        foreach(BedNpcSlot bns in BedSlots)
        {
            if (bns.ProgressLockNpc.IsLocked())
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Returns the holder of the first locked slot as an Npc, or null when no slot is locked or
    /// that holder is not an Npc.
    /// </summary>
    public Npc GetFirstAssignedNpc()
    {
        foreach (BedNpcSlot bns in BedSlots)
        {
            if (bns.ProgressLockNpc.IsLocked())
            {
                return bns.ProgressLockNpc.GetReferencedObject() as Npc;
            }
        }
        return null;
    }

}
