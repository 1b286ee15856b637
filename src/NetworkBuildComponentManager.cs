/*
 * Carries changes to single build components between the host and the other players. A player's
 * request leaves through SendMsgToHost, and on the host an OnNTMC_ handler finds the component
 * and, where this code checks it, confirms the component exists and the sender owns it. The
 * component then applies the change, and one NTMS_ message per change goes out carrying a number
 * from the single NTSequenzedController. On each receiving player, every numbered message passes
 * through NTSequenzedController.Execute into a private ...Action method. That method finds the
 * component by identity id through GetBuildComponent and, if the component is missing, does
 * nothing beyond a log line. Rejections skip the controller and go only to the sender's
 * connection, and Init must run before any send or handler because every path uses
 * NetworkMsgManager.
 */
using UnityEngine;

/// <summary>
/// Messages about single build components: blueprints placed and built, items put in or taken out, deliveries to planned
/// components, beds (type, linked npcs), craft job queues, power switches and reactor links.
/// A player's request (Send...Client, or a Send without suffix that a client makes) goes to the
/// server as an NTMC_ message; the server checks and applies it through the component's ...Server
/// method, which sends the result on with the matching Send...Server. What the server applies on
/// its own goes straight to the clients. The host has applied everything already, so the NTMS_
/// messages go to every other player, numbered so they are replayed in order; a rejected request
/// goes back to the player who made it only.
/// </summary>
public class NetworkBuildComponentManager : MonoBehaviour
{
    /// <summary>
    /// Set only by Init. Every send, log and reply below goes through it, so it must be assigned
    /// before the first message arrives.
    /// </summary>
    public NetworkMsgManager NetworkMsgManager;

    /// <summary>
    /// Order of the NTMS_ messages of this manager.
    /// </summary>
    public NTSequenzedControllerNormal NTSequenzedController = new NTSequenzedControllerNormal();

    /// <summary>
    /// Only stores the message manager. The sequence controller already exists from its field
    /// initialiser and needs no setup here.
    /// </summary>
    public void Init(NetworkMsgManager networkMsgManager)
    {
        NetworkMsgManager = networkMsgManager;
    }

    /// <summary>
    /// Only the numbering state of this manager's NTMS_ messages is reset. NetworkMsgManager stays
    /// as Init left it, so no second Init is needed afterwards.
    /// </summary>
    public void ResetToNull()
    {
        NTSequenzedController.ResetToNull();
    }

    #region Build

    /// <summary>
    /// Client: asks to place blueprints (BuildingManager.NTSendBuildFurnitureInfoTotalClient).
    /// </summary>
    public void SendBuildFurnitureInfoTotalClient(NTS_BuildFurnitureInfoTotal nts)
    {
        // Nothing is placed or checked on the asking player. Both happen on the host in
        // TryAddBuildComponentPreServer.
        NetworkMsgManager.SendMsgToHost(new NTMC_BuildFurnitureInfoTotal { NTS_BuildFurnitureInfoTotal = nts });
    }

    /// <summary>
    /// The host passes the payload to TryAddBuildComponentPreServer unchanged, with no lookup or
    /// ownership test in this method. Any checks, and the call to
    /// SendBuildFurnitureInfoTotalServer, are left to that method.
    /// </summary>
    public void OnNTMC_BuildFurnitureInfoTotal(NTMC_BuildFurnitureInfoTotal ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        MainManager.BuildingManager.TryAddBuildComponentPreServer(ntMsg.NTS_BuildFurnitureInfoTotal);
    }

    /// <summary>
    /// Server: blueprints were placed (BuildingManager.TryAddBuildComponentPreServer).
    /// </summary>
    public void SendBuildFurnitureInfoTotalServer(NTS_BuildFurnitureInfoTotal nts)
    {
        // SendMsgToAllClientsExceptMain leaves out the host, which already holds the blueprints.
        // CreateSequenzID is drawn at send time, so ids follow the order in which the host made
        // its changes, across every NTMS_ kind of this manager.
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_BuildFurnitureInfoTotal { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_BuildFurnitureInfoTotal = nts });
    }

    public void OnNTMS_BuildFurnitureInfoTotal(NTMS_BuildFurnitureInfoTotal ntMsg, NTMsgInfo msgInfo)
    {
        // The action is handed to Execute with its id rather than called directly, so it runs when
        // the controller releases it in numbered order. Every numbered handler below uses this
        // same pattern.
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_BuildFurnitureInfoTotalAction);
    }

    /// <summary>
    /// Execute passes the message back as NTMessageBase. The cast below relies on this action being
    /// given to Execute only by OnNTMS_BuildFurnitureInfoTotal.
    /// </summary>
    private void OnNTMS_BuildFurnitureInfoTotalAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        MainManager.BuildingManager.TryAddBuildComponentPreClient(((NTMS_BuildFurnitureInfoTotal)msg).NTS_BuildFurnitureInfoTotal);
    }

    /// <summary>
    /// Server: blueprints were built (BuildingManager.BuildBuildComponentServer).
    /// </summary>
    public void SendBuildBuildComponentServer(NTS_BuildBuildComponent nts)
    {
        // BuildBuildComponentServer has already finished the build on the host, so only the other
        // players get this message. It shares the one id sequence with blueprint placement, so a
        // build cannot run on a client before its placement does.
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_BuildBuildComponent { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_BuildBuildComponent = nts });
    }

    public void OnNTMS_BuildBuildComponent(NTMS_BuildBuildComponent ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_BuildBuildComponentAction);
    }

    private void OnNTMS_BuildBuildComponentAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        // No lookup happens here. The payload goes straight to
        // BuildingManager.BuildBuildComponentClient, so a missing component is that method's
        // concern, unlike the item handlers below that look up first.
        MainManager.BuildingManager.BuildBuildComponentClient(((NTMS_BuildBuildComponent)msg).NTS_BuildBuildComponent);
    }

    #endregion Build

    #region Items

    /// <summary>
    /// Server: an item was put into a build component (BCI.NTAddItemServer applied it).
    /// </summary>
    public void SendBuildComponentAddItem(NTS_BuildComponentAddItem nts)
    {
        // Item changes draw from the same counter as builds, beds and crafts. Because of that, a
        // client runs an item add only after every earlier change the host made, including the
        // build of the component itself.
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_BuildComponentAddItem { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_BuildComponentAddItem = nts });
    }

    public void OnNTMS_BuildComponentAddItem(NTMS_BuildComponentAddItem ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_BuildComponentAddItemAction);
    }

    private void OnNTMS_BuildComponentAddItemAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTS_BuildComponentAddItem nts = ((NTMS_BuildComponentAddItem)msg).NTS_BuildComponentAddItem;
        // A component that is not on this player makes GetBuildComponent log an error and return
        // null. The add is then dropped and not tried again.
        BuildComponent buildComponent = GetBuildComponent<BuildComponent>(nts.NTIdentityIDBuildComponent);
        if (buildComponent != null)
        {
            // The whole payload goes to NTAddItemClient; which item and how much are read there.
            buildComponent.BCI.NTAddItemClient(nts);
        }
    }

    /// <summary>
    /// Server: an item was taken out of a build component (BCI applied it).
    /// </summary>
    public void SendBuildComponentRemoveItem(NTS_BuildComponentRemoveItem nts)
    {
        // Removals share numbering with adds, so a remove the host sent after an add also runs
        // after it on every client.
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_BuildComponentRemoveItem { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_BuildComponentRemoveItem = nts });
    }

    public void OnNTMS_BuildComponentRemoveItem(NTMS_BuildComponentRemoveItem ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_BuildComponentRemoveItemAction);
    }

    private void OnNTMS_BuildComponentRemoveItemAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTS_BuildComponentRemoveItem nts = ((NTMS_BuildComponentRemoveItem)msg).NTS_BuildComponentRemoveItem;
        // Same shape as the add path: a logged miss ends it, otherwise BCI applies the removal
        // from the payload.
        BuildComponent buildComponent = GetBuildComponent<BuildComponent>(nts.NTIdentityIDBuildComponent);
        if (buildComponent != null)
        {
            buildComponent.BCI.NTRemoveItemClient(nts);
        }
    }

    /// <summary>
    /// Server: a delivery to a build component's repair/refill items (BCR applied it).
    /// </summary>
    public void SendBuildComponentBCIBAddItemServer(NTS_BuildComponentBCIBAddItem nts)
    {
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_BuildComponentBCIBAddItem { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_BuildComponentBCIBAddItem = nts });
    }

    public void OnNTMS_BuildComponentBCIBAddItem(NTMS_BuildComponentBCIBAddItem ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_BuildComponentBCIBAddItemAction);
    }

    private void OnNTMS_BuildComponentBCIBAddItemAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTS_BuildComponentBCIBAddItem nts = ((NTMS_BuildComponentBCIBAddItem)msg).NTS_BuildComponentBCIBAddItem;
        // This payload names its component in NTIdentityID, not NTIdentityIDBuildComponent as the
        // other item messages do.
        BuildComponent buildComponent = GetBuildComponent<BuildComponent>(nts.NTIdentityID);
        if (buildComponent != null)
        {
            // Applied through BCR, not through BCI as the add and remove messages above are.
            buildComponent.BCR.AddItemFromNTS(nts);
        }
    }

    /// <summary>
    /// Server: one carried load delivered to several planned build components at once.
    /// </summary>
    public void SendBuildComponentBCIBAddItemsServer(NTS_BuildComponentBCIBAddItems nts)
    {
        // The whole load goes out as one message with one id, so every planned component receives
        // its part in a single step on each client rather than under separate numbers.
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_BuildComponentBCIBAddItems { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_BuildComponentBCIBAddItems = nts });
    }

    public void OnNTMS_BuildComponentBCIBAddItems(NTMS_BuildComponentBCIBAddItems ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_BuildComponentBCIBAddItemsAction);
    }

    private void OnNTMS_BuildComponentBCIBAddItemsAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTS_BuildComponentBCIBAddItems nts = ((NTMS_BuildComponentBCIBAddItems)msg).NTS_BuildComponentBCIBAddItems;
        // A payload without its delivery list is dropped with no log line, unlike a missing
        // component elsewhere in this manager.
        if (nts.NTS_BuildComponentBCIBAddItem == null)
        {
            return;
        }
        // No component is looked up in this method. The whole set goes to the static
        // BuildComponentPre.AddFromItemContainerCollectorMultiClient.
        BuildComponentPre.AddFromItemContainerCollectorMultiClient(nts);
    }

    #endregion Items

    #region Bed

    /// <summary>
    /// Client: asks to change a bed's type.
    /// </summary>
    public void SendBuildComponentBedChangeTypeClient(NTS_BuildComponentBedChangeType nts)
    {
        // The type is not changed on this player yet. The host either applies it and broadcasts,
        // or answers this player alone with NTMS_BuildComponentBedLinkNpcInvalid.
        NetworkMsgManager.SendMsgToHost(new NTMC_BuildComponentBedChangeType { NTS_BuildComponentBedChangeType = nts });
    }

    public void OnNTMC_BuildComponentBedChangeType(NTMC_BuildComponentBedChangeType ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        NTS_BuildComponentBedChangeType nts = ntMsg.NTS_BuildComponentBedChangeType;
        BuildComponentBed bed = GetBuildComponent<BuildComponentBed>(nts.NTIdentityIDBuildComponent);
        // The || stops at a null bed, so the owner test only runs on a found bed. The sender's
        // msgInfo.ID must equal the bed's NTIdentity.OwnerID.
        if (bed == null || bed.NTIdentity.OwnerID != msgInfo.ID)
        {
            // A type change reuses the bed link-npc rejection message. A missing bed gives
            // BUILDCOMPONENT_NULL, and a found bed owned by another player gives WRONG_OWNER.
            SendBedLinkNpcInvalid(msgInfo, nts.NTIdentityIDBuildComponent, bed == null ? JVF.INVALID.BUILDCOMPONENT_NULL : JVF.INVALID.WRONG_OWNER);
            return;
        }
        // The host's game time replaces whatever time the client wrote into the request, so
        // NT_ChangeTypeServer works with host time.
        nts.TimeStamp = NTTimeManager.NTTimeGame;
        // On success this handler sends nothing itself. The broadcast is
        // SendBuildComponentBedChangeTypeServer, which NT_ChangeTypeServer is named as calling.
        bed.NT_ChangeTypeServer(nts);
    }

    /// <summary>
    /// Server: a bed's type changed (NT_ChangeTypeServer applied it).
    /// </summary>
    public void SendBuildComponentBedChangeTypeServer(NTS_BuildComponentBedChangeType nts)
    {
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_BuildComponentBedChangeType { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_BuildComponentBedChangeType = nts });
    }

    public void OnNTMS_BuildComponentBedChangeType(NTMS_BuildComponentBedChangeType ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_BuildComponentBedChangeTypeAction);
    }

    private void OnNTMS_BuildComponentBedChangeTypeAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTS_BuildComponentBedChangeType nts = ((NTMS_BuildComponentBedChangeType)msg).NTS_BuildComponentBedChangeType;
        // A bed removed on this player before the message runs is logged as missing, and the type
        // change is skipped.
        BuildComponentBed bed = GetBuildComponent<BuildComponentBed>(nts.NTIdentityIDBuildComponent);
        if (bed != null)
        {
            bed.NT_ChangeTypeClient(nts);
        }
    }

    /// <summary>
    /// Server: an npc was taken off a bed slot.
    /// </summary>
    public void SendBuildComponentBedUnlinkNpcOnSlotServer(NTS_BuildComponentBedUnlinkNpcOnSlot nts)
    {
        // No request for unlinking is handled in this manager; this message only ever starts on
        // the host.
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_BuildComponentBedUnlinkNpcOnSlot { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_BuildComponentBedUnlinkNpcOnSlot = nts });
    }

    public void OnNTMS_BuildComponentBedUnlinkNpcOnSlot(NTMS_BuildComponentBedUnlinkNpcOnSlot ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_BuildComponentBedUnlinkNpcOnSlotAction);
    }

    private void OnNTMS_BuildComponentBedUnlinkNpcOnSlotAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTS_BuildComponentBedUnlinkNpcOnSlot nts = ((NTMS_BuildComponentBedUnlinkNpcOnSlot)msg).NTS_BuildComponentBedUnlinkNpcOnSlot;
        BuildComponentBed bed = GetBuildComponent<BuildComponentBed>(nts.NTIdentityIDBuildComponent);
        if (bed != null)
        {
            bed.NT_UnlinkNpcOnSlotClient(nts);
        }
    }

    /// <summary>
    /// Client: asks to link an npc to a bed slot (or to clear the slot).
    /// </summary>
    public void SendBuildComponentLinkNpcClient(NTS_BuildComponentLinkNpc nts)
    {
        // The id in the payload may belong to a grave or a space program as well as a bed. The
        // host tries those types in that order.
        NetworkMsgManager.SendMsgToHost(new NTMC_BuildComponentLinkNpc { NTS_BuildComponentLinkNpc = nts });
    }

    public void OnNTMC_BuildComponentLinkNpc(NTMC_BuildComponentLinkNpc ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        NTS_BuildComponentLinkNpc nts = ntMsg.NTS_BuildComponentLinkNpc;
        // The grave is read through NTIdentityManager directly, so an id that is no grave leaves
        // no error log. A found grave takes the request at once, and any reply is up to its
        // LinkNpcServer.
        BuildComponentGrave grave = NTIdentityManager.GetObjectAs<BuildComponentGrave>(nts.NTIdentityIDBuildComponent);
        if (grave != null)
        {
            grave.LinkNpcServer(nts);
            return;
        }
        // The space program is probed the same silent way. Only when neither type matches does the
        // bed lookup run, and that lookup logs a miss.
        BuildComponentSpaceProgram buildComponentSpaceProgram = NTIdentityManager.GetObjectAs<BuildComponentSpaceProgram>(nts.NTIdentityIDBuildComponent);
        if (buildComponentSpaceProgram != null)
        {
            buildComponentSpaceProgram.LinkNpcServer(nts);
            return;
        }
        BuildComponentBed bed = GetBuildComponent<BuildComponentBed>(nts.NTIdentityIDBuildComponent);
        if (bed == null)
        {
            SendBedLinkNpcInvalid(msgInfo, nts.NTIdentityIDBuildComponent, JVF.INVALID.BUILDCOMPONENT_NULL);
            return;
        }
        // The bed reports success as a bool. False becomes SLOT_INVALID for the sender alone,
        // while true sends nothing from here, since the broadcast is
        // SendBuildComponentLinkNpcServer.
        if (!bed.LinkNpcServer(nts))
        {
            SendBedLinkNpcInvalid(msgInfo, nts.NTIdentityIDBuildComponent, JVF.INVALID.SLOT_INVALID);
        }
    }

    /// <summary>
    /// Server: an npc was linked to a bed slot (LinkNpcServer applied it).
    /// </summary>
    public void SendBuildComponentLinkNpcServer(NTS_BuildComponentLinkNpc nts)
    {
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_BuildComponentLinkNpc { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_BuildComponentLinkNpc = nts });
    }

    public void OnNTMS_BuildComponentLinkNpc(NTMS_BuildComponentLinkNpc ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_BuildComponentLinkNpcAction);
    }

    private void OnNTMS_BuildComponentLinkNpcAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTS_BuildComponentLinkNpc nts = ((NTMS_BuildComponentLinkNpc)msg).NTS_BuildComponentLinkNpc;
        // On clients the grave is tried first again without a log on a miss, then the bed.
        BuildComponentGrave grave = NTIdentityManager.GetObjectAs<BuildComponentGrave>(nts.NTIdentityIDBuildComponent);
        if (grave != null)
        {
            grave.LinkNpcClient(nts);
            return;
        }
        // An id that is neither type ends after GetBuildComponent's logged miss, and nothing is
        // applied.
        BuildComponentBed bed = GetBuildComponent<BuildComponentBed>(nts.NTIdentityIDBuildComponent);
        if (bed != null)
        {
            bed.LinkNpcClient(nts);
        }
    }

    /// <summary>
    /// Server: the bed request of the player at msgInfo was rejected; only that player waits for it.
    /// </summary>
    private void SendBedLinkNpcInvalid(NTMsgInfo msgInfo, int ntIdentityIDBuildComponent, JVF.INVALID reason)
    {
        // Goes only to msgInfo.NetworkConnection and draws no SequenzID, so it never enters the
        // numbered stream and the ids other players expect stay the same. The reason travels as an
        // int.
        NetworkMsgManager.SendMsgToClient(msgInfo.NetworkConnection, new NTMS_BuildComponentBedLinkNpcInvalid
        {
            NTS_BuildComponentBedLinkNpcInvalid = new NTS_BuildComponentBedLinkNpcInvalid { NTIdentityIDBuildComponent = ntIdentityIDBuildComponent, Reason = (int)reason }
        });
    }

    /// <summary>
    /// Rejections are for one player only and are not numbered: handled at once.
    /// </summary>
    public void OnNTMS_BuildComponentBedLinkNpcInvalid(NTMS_BuildComponentBedLinkNpcInvalid ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTS_BuildComponentBedLinkNpcInvalid nts = ntMsg.NTS_BuildComponentBedLinkNpcInvalid;
        // The int is turned back into JVF.INVALID so the log shows the enum name, for example
        // WRONG_OWNER, not its number.
        Log.Writeln(Log.NTERR, "Bed request rejected: " + (JVF.INVALID)nts.Reason);
        // The bed is looked up so InValidFromNTS can react on the bed this player asked about. If
        // the bed is gone, only the not-found log remains.
        BuildComponentBed bed = GetBuildComponent<BuildComponentBed>(nts.NTIdentityIDBuildComponent);
        if (bed != null)
        {
            bed.InValidFromNTS(nts);
        }
    }

    #endregion Bed

    #region Grave

    /// <summary>
    /// Server: a body was buried in a grave (BuryCreatureServer applied it).
    /// </summary>
    public void SendBuildComponentGraveBuryCreatureServer(NTS_BuildComponentGraveBuryCreature nts)
    {
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_BuildComponentGraveBuryCreature { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_BuildComponentGraveBuryCreature = nts });
    }

    public void OnNTMS_BuildComponentGraveBuryCreature(NTMS_BuildComponentGraveBuryCreature ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_BuildComponentGraveBuryCreatureAction);
    }

    private void OnNTMS_BuildComponentGraveBuryCreatureAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTS_BuildComponentGraveBuryCreature nts = ((NTMS_BuildComponentGraveBuryCreature)msg).NTS_BuildComponentGraveBuryCreature;
        // Unlike the grave probes in the link-npc handlers, this goes through GetBuildComponent,
        // so a missing grave is logged.
        BuildComponentGrave grave = GetBuildComponent<BuildComponentGrave>(nts.NTIdentityIDBuildComponent);
        if (grave != null)
        {
            grave.BuryCreature(nts);
        }
    }

    #endregion Grave

    #region Disposal

    /// <summary>
    /// Server: a disposal destroyed the item in a slot (NTDestroyItemServer applied it).
    /// </summary>
    public void SendBuildComponentDisposalDestroyItemServer(NTS_BuildComponentDisposalDestroyItem nts)
    {
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_BuildComponentDisposalDestroyItem { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_BuildComponentDisposalDestroyItem = nts });
    }

    public void OnNTMS_BuildComponentDisposalDestroyItem(NTMS_BuildComponentDisposalDestroyItem ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_BuildComponentDisposalDestroyItemAction);
    }

    private void OnNTMS_BuildComponentDisposalDestroyItemAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTS_BuildComponentDisposalDestroyItem nts = ((NTMS_BuildComponentDisposalDestroyItem)msg).NTS_BuildComponentDisposalDestroyItem;
        // If the disposal is missing, the null-conditional call drops the destroy after
        // GetBuildComponent has logged it.
        GetBuildComponent<BuildComponentDisposal>(nts.NTIdentityIDBuildComponent)?.NTDestroyItem(nts);
    }

    #endregion Disposal

    #region Craft

    /// <summary>
    /// Client: asks to add a craft job to a craft component's queue.
    /// </summary>
    public void SendBuildComponentCraftAddCraftJob(NTS_BuildComponentCraftAddCraftJob nts)
    {
        // This request has no Client suffix but only goes to the host, like the other craft
        // requests below.
        NetworkMsgManager.SendMsgToHost(new NTMC_BuildComponentCraftAddCraftJob { NTS_BuildComponentCraftAddCraftJob = nts });
    }

    public void OnNTMC_BuildComponentCraftAddCraftJob(NTMC_BuildComponentCraftAddCraftJob ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        NTS_BuildComponentCraftAddCraftJob nts = ntMsg.NTS_BuildComponentCraftAddCraftJob;
        // GetCraftServer checks existence and ownership and sends the rejection itself, so a null
        // result only needs a return here.
        BuildComponentCraft craft = GetCraftServer(nts.NTIdentityIDBuildComponent, msgInfo);
        if (craft == null)
        {
            return;
        }
        // Passed by ref, so SetAddCraftJobServer can write into nts, and the broadcast below
        // carries the job as the host left it. Adding has no failure result, so once ownership
        // passes it is always broadcast.
        craft.SetAddCraftJobServer(ref nts);
        // The craft handlers broadcast here themselves rather than through a Send...Server method.
        // The id is drawn only after the host has applied the job.
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_BuildComponentCraftAddCraftJob { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_BuildComponentCraftAddCraftJob = nts });
    }

    public void OnNTMS_BuildComponentCraftAddCraftJob(NTMS_BuildComponentCraftAddCraftJob ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_BuildComponentCraftAddCraftJobAction);
    }

    private void OnNTMS_BuildComponentCraftAddCraftJobAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTS_BuildComponentCraftAddCraftJob nts = ((NTMS_BuildComponentCraftAddCraftJob)msg).NTS_BuildComponentCraftAddCraftJob;
        BuildComponentCraft craft = GetBuildComponent<BuildComponentCraft>(nts.NTIdentityIDBuildComponent);
        if (craft != null)
        {
            // Clients apply the host's version through the ...Client method; in this manager the
            // ...Server methods run only on the host.
            craft.SetAddCraftJobClient(nts);
        }
    }

    /// <summary>
    /// Client: asks to delete a craft job.
    /// </summary>
    public void SendBuildComponentCraftDeleteCraftJob(NTS_BuildComponentCraftDeleteCraftJob nts)
    {
        NetworkMsgManager.SendMsgToHost(new NTMC_BuildComponentCraftDeleteCraftJob { NTS_BuildComponentCraftDeleteCraftJob = nts });
    }

    public void OnNTMC_BuildComponentCraftDeleteCraftJob(NTMC_BuildComponentCraftDeleteCraftJob ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        NTS_BuildComponentCraftDeleteCraftJob nts = ntMsg.NTS_BuildComponentCraftDeleteCraftJob;
        BuildComponentCraft craft = GetCraftServer(nts.NTIdentityIDBuildComponent, msgInfo);
        if (craft == null)
        {
            return;
        }
        // A false result becomes WRONG_JOB for the sender, and no broadcast follows. Ids are
        // therefore only spent on changes the host actually applied.
        if (!craft.SetDeleteCraftJobServer(ref nts))
        {
            SendCraftJobActionInvalid(msgInfo, nts.NTIdentityIDBuildComponent, JVF.INVALID.WRONG_JOB);
            return;
        }
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_BuildComponentCraftDeleteCraftJob { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_BuildComponentCraftDeleteCraftJob = nts });
    }

    public void OnNTMS_BuildComponentCraftDeleteCraftJob(NTMS_BuildComponentCraftDeleteCraftJob ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_BuildComponentCraftDeleteCraftJobAction);
    }

    private void OnNTMS_BuildComponentCraftDeleteCraftJobAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTS_BuildComponentCraftDeleteCraftJob nts = ((NTMS_BuildComponentCraftDeleteCraftJob)msg).NTS_BuildComponentCraftDeleteCraftJob;
        BuildComponentCraft craft = GetBuildComponent<BuildComponentCraft>(nts.NTIdentityIDBuildComponent);
        if (craft != null)
        {
            craft.SetDeleteCraftJobClient(nts);
        }
    }

    /// <summary>
    /// Client: asks to change a craft job (count, mode).
    /// </summary>
    public void SendBuildComponentCraftEditCraftJob(NTS_BuildComponentCraftEditCraftJob nts)
    {
        NetworkMsgManager.SendMsgToHost(new NTMC_BuildComponentCraftEditCraftJob { NTS_BuildComponentCraftEditCraftJob = nts });
    }

    public void OnNTMC_BuildComponentCraftEditCraftJob(NTMC_BuildComponentCraftEditCraftJob ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        NTS_BuildComponentCraftEditCraftJob nts = ntMsg.NTS_BuildComponentCraftEditCraftJob;
        BuildComponentCraft craft = GetCraftServer(nts.NTIdentityIDBuildComponent, msgInfo);
        if (craft == null)
        {
            return;
        }
        // The edit follows the delete path: ownership through GetCraftServer, then a bool from the
        // ref call. Only a true result is broadcast, carrying the values the host wrote into nts.
        if (!craft.SetEditCraftJobServer(ref nts))
        {
            SendCraftJobActionInvalid(msgInfo, nts.NTIdentityIDBuildComponent, JVF.INVALID.WRONG_JOB);
            return;
        }
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_BuildComponentCraftEditCraftJob { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_BuildComponentCraftEditCraftJob = nts });
    }

    public void OnNTMS_BuildComponentCraftEditCraftJob(NTMS_BuildComponentCraftEditCraftJob ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_BuildComponentCraftEditCraftJobAction);
    }

    private void OnNTMS_BuildComponentCraftEditCraftJobAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTS_BuildComponentCraftEditCraftJob nts = ((NTMS_BuildComponentCraftEditCraftJob)msg).NTS_BuildComponentCraftEditCraftJob;
        BuildComponentCraft craft = GetBuildComponent<BuildComponentCraft>(nts.NTIdentityIDBuildComponent);
        if (craft != null)
        {
            craft.SetEditCraftJobClient(nts);
        }
    }

    /// <summary>
    /// Client: asks to swap two neighbouring craft jobs in the queue.
    /// </summary>
    public void SendBuildComponentCraftSwapCraftJob(NTS_BuildComponentCraftSwapCraftJob nts)
    {
        NetworkMsgManager.SendMsgToHost(new NTMC_BuildComponentCraftSwapCraftJob { NTS_BuildComponentCraftSwapCraftJob = nts });
    }

    public void OnNTMC_BuildComponentCraftSwapCraftJob(NTMC_BuildComponentCraftSwapCraftJob ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        NTS_BuildComponentCraftSwapCraftJob nts = ntMsg.NTS_BuildComponentCraftSwapCraftJob;
        BuildComponentCraft craft = GetCraftServer(nts.NTIdentityIDBuildComponent, msgInfo);
        if (craft == null)
        {
            return;
        }
        // Which jobs may be swapped is decided inside SetSwapCraftJobServer. This handler only
        // turns a false result into WRONG_JOB.
        if (!craft.SetSwapCraftJobServer(ref nts))
        {
            SendCraftJobActionInvalid(msgInfo, nts.NTIdentityIDBuildComponent, JVF.INVALID.WRONG_JOB);
            return;
        }
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_BuildComponentCraftSwapCraftJob { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_BuildComponentCraftSwapCraftJob = nts });
    }

    public void OnNTMS_BuildComponentCraftSwapCraftJob(NTMS_BuildComponentCraftSwapCraftJob ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_BuildComponentCraftSwapCraftJobAction);
    }

    private void OnNTMS_BuildComponentCraftSwapCraftJobAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTS_BuildComponentCraftSwapCraftJob nts = ((NTMS_BuildComponentCraftSwapCraftJob)msg).NTS_BuildComponentCraftSwapCraftJob;
        BuildComponentCraft craft = GetBuildComponent<BuildComponentCraft>(nts.NTIdentityIDBuildComponent);
        if (craft != null)
        {
            craft.SetSwapCraftJobClient(nts);
        }
    }

    /// <summary>
    /// Client: asks to cancel the selected craft job.
    /// </summary>
    public void SendBuildComponentCraftCancelCraftJob(NTS_BuildComponentCraftCancelCraftJob nts)
    {
        NetworkMsgManager.SendMsgToHost(new NTMC_BuildComponentCraftCancelCraftJob { NTS_BuildComponentCraftCancelCraftJob = nts });
    }

    public void OnNTMC_BuildComponentCraftCancelCraftJob(NTMC_BuildComponentCraftCancelCraftJob ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        NTS_BuildComponentCraftCancelCraftJob nts = ntMsg.NTS_BuildComponentCraftCancelCraftJob;
        BuildComponentCraft craft = GetCraftServer(nts.NTIdentityIDBuildComponent, msgInfo);
        if (craft == null)
        {
            return;
        }
        // Cancel has the same three outcomes as delete, edit and swap: rejected by GetCraftServer,
        // rejected as WRONG_JOB, or applied and broadcast.
        if (!craft.SetCancelCraftJobServer(ref nts))
        {
            SendCraftJobActionInvalid(msgInfo, nts.NTIdentityIDBuildComponent, JVF.INVALID.WRONG_JOB);
            return;
        }
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_BuildComponentCraftCancelCraftJob { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_BuildComponentCraftCancelCraftJob = nts });
    }

    public void OnNTMS_BuildComponentCraftCancelCraftJob(NTMS_BuildComponentCraftCancelCraftJob ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_BuildComponentCraftCancelCraftJobAction);
    }

    private void OnNTMS_BuildComponentCraftCancelCraftJobAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTS_BuildComponentCraftCancelCraftJob nts = ((NTMS_BuildComponentCraftCancelCraftJob)msg).NTS_BuildComponentCraftCancelCraftJob;
        BuildComponentCraft craft = GetBuildComponent<BuildComponentCraft>(nts.NTIdentityIDBuildComponent);
        if (craft != null)
        {
            craft.SetCancelCraftJobClient(nts);
        }
    }

    /// <summary>
    /// Server: the craft component switched to another job of its queue on its own.
    /// </summary>
    public void SendBuildComponentCraftSwitchCurrentJob(NTS_BuildComponentCraftSwitchCurrentJob nts)
    {
        // No player request comes before this message; it has no NTMC_ counterpart and starts on
        // the host.
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_BuildComponentCraftSwitchCurrentJob { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_BuildComponentCraftSwitchCurrentJob = nts });
    }

    public void OnNTMS_BuildComponentCraftSwitchCurrentJob(NTMS_BuildComponentCraftSwitchCurrentJob ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_BuildComponentCraftSwitchCurrentJobAction);
    }

    private void OnNTMS_BuildComponentCraftSwitchCurrentJobAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTS_BuildComponentCraftSwitchCurrentJob nts = ((NTMS_BuildComponentCraftSwitchCurrentJob)msg).NTS_BuildComponentCraftSwitchCurrentJob;
        BuildComponentCraft craft = GetBuildComponent<BuildComponentCraft>(nts.NTIdentityIDBuildComponent);
        if (craft != null)
        {
            craft.SwitchCurrentCraftJobServerClient(nts);
        }
    }

    /// <summary>
    /// Server: a craft job was finished (NTFinishCraftJob applied it).
    /// </summary>
    public void SendBuildComponentCraftFinishCraftJob(NTS_BuildComponentCraftFinishCraftJob nts)
    {
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_BuildComponentCraftFinishCraftJob { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_BuildComponentCraftFinishCraftJob = nts });
    }

    public void OnNTMS_BuildComponentCraftFinishCraftJob(NTMS_BuildComponentCraftFinishCraftJob ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_BuildComponentCraftFinishCraftJobAction);
    }

    private void OnNTMS_BuildComponentCraftFinishCraftJobAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTS_BuildComponentCraftFinishCraftJob nts = ((NTMS_BuildComponentCraftFinishCraftJob)msg).NTS_BuildComponentCraftFinishCraftJob;
        BuildComponentCraft craft = GetBuildComponent<BuildComponentCraft>(nts.NTIdentityIDBuildComponent);
        if (craft != null)
        {
            craft.NTFinishCraftJobClient(nts);
        }
    }

    /// <summary>
    /// Server: the craft component at ntIdentityID if the player at msgInfo owns it; otherwise the
    /// player is told its request is rejected and null comes back.
    /// </summary>
    private BuildComponentCraft GetCraftServer(int ntIdentityID, NTMsgInfo msgInfo)
    {
        // Existence is checked before ownership. For example, player 3 editing a craft that player
        // 5 owns gets WRONG_OWNER, while an id that no longer exists on the host gets
        // BUILDCOMPONENT_NULL.
        BuildComponentCraft craft = GetBuildComponent<BuildComponentCraft>(ntIdentityID);
        if (craft == null)
        {
            SendCraftJobActionInvalid(msgInfo, ntIdentityID, JVF.INVALID.BUILDCOMPONENT_NULL);
            return null;
        }
        if (craft.NTIdentity.OwnerID != msgInfo.ID)
        {
            SendCraftJobActionInvalid(msgInfo, ntIdentityID, JVF.INVALID.WRONG_OWNER);
            return null;
        }
        return craft;
    }

    /// <summary>
    /// Craft rejections have their own message type, separate from the bed one, so the client can
    /// route them to the craft's InValidFromNTS. Like bed rejections, they draw no sequence id.
    /// </summary>
    private void SendCraftJobActionInvalid(NTMsgInfo msgInfo, int ntIdentityIDBuildComponent, JVF.INVALID reason)
    {
        NetworkMsgManager.SendMsgToClient(msgInfo.NetworkConnection, new NTMS_BuildComponentCraftJobActionInvalid
        {
            NTS_BuildComponentCraftJobActionInvalid = new NTS_BuildComponentCraftJobActionInvalid { NTIdentityIDBuildComponent = ntIdentityIDBuildComponent, Reason = (int)reason }
        });
    }

    /// <summary>
    /// Rejections are for one player only and are not numbered: handled at once.
    /// </summary>
    public void OnNTMS_BuildComponentCraftJobActionInvalid(NTMS_BuildComponentCraftJobActionInvalid ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTS_BuildComponentCraftJobActionInvalid nts = ntMsg.NTS_BuildComponentCraftJobActionInvalid;
        // The reason is turned back from int into the JVF.INVALID name for the log line.
        Log.Writeln(Log.NTERR, "Craft job request rejected: " + (JVF.INVALID)nts.Reason);
        BuildComponentCraft craft = GetBuildComponent<BuildComponentCraft>(nts.NTIdentityIDBuildComponent);
        if (craft != null)
        {
            // If the craft is gone on this player, only the not-found log remains and
            // InValidFromNTS is not called.
            craft.InValidFromNTS(nts);
        }
    }

    #endregion Craft

    #region Resource burner

    /// <summary>
    /// Client: asks to add a burn job to a resource burner's queue.
    /// </summary>
    public void SendBuildComponentRecouceBurnAddRBJob(NTS_BuildComponentRecouceBurnAddRBJob nts)
    {
        // Despite the missing Client suffix, this only goes to the host.
        NetworkMsgManager.SendMsgToHost(new NTMC_BuildComponentRecouceBurnAddRBJob { NTS_BuildComponentRecouceBurnAddRBJob = nts });
    }

    public void OnNTMC_BuildComponentRecouceBurnAddRBJob(NTMC_BuildComponentRecouceBurnAddRBJob ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        NTS_BuildComponentRecouceBurnAddRBJob nts = ntMsg.NTS_BuildComponentRecouceBurnAddRBJob;
        BuildComponentResourceBurner burner = GetBuildComponent<BuildComponentResourceBurner>(nts.NTIdentityIDBuildComponent);
        // A missing burner, or a sender who is not the owner, ends the request here with no
        // message back, so the asking player gets no reply.
        if (burner == null || burner.NTIdentity.OwnerID != msgInfo.ID)
        {
            return;
        }
        // nts is passed without ref and no result is read, so once ownership passes the broadcast
        // always follows, carrying the payload the client sent.
        burner.SetAddRBJob(nts);
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_BuildComponentRecouceBurnAddRBJob { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_BuildComponentRecouceBurnAddRBJob = nts });
    }

    public void OnNTMS_BuildComponentRecouceBurnAddRBJob(NTMS_BuildComponentRecouceBurnAddRBJob ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_BuildComponentRecouceBurnAddRBJobAction);
    }

    private void OnNTMS_BuildComponentRecouceBurnAddRBJobAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTS_BuildComponentRecouceBurnAddRBJob nts = ((NTMS_BuildComponentRecouceBurnAddRBJob)msg).NTS_BuildComponentRecouceBurnAddRBJob;
        // Clients run the same SetAddRBJob the host used, not a separate client method.
        GetBuildComponent<BuildComponentResourceBurner>(nts.NTIdentityIDBuildComponent)?.SetAddRBJob(nts);
    }

    /// <summary>
    /// Server: a burn job was finished (NTFinishRBJob applied it).
    /// </summary>
    public void SendBuildComponentRecouceBurnFinishRBJob(NTS_BuildComponentRecouceBurnFinishRBJob nts)
    {
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_BuildComponentRecouceBurnFinishRBJob { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_BuildComponentRecouceBurnFinishRBJob = nts });
    }

    public void OnNTMS_BuildComponentRecouceBurnFinishRBJob(NTMS_BuildComponentRecouceBurnFinishRBJob ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_BuildComponentRecouceBurnFinishRBJobAction);
    }

    private void OnNTMS_BuildComponentRecouceBurnFinishRBJobAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTS_BuildComponentRecouceBurnFinishRBJob nts = ((NTMS_BuildComponentRecouceBurnFinishRBJob)msg).NTS_BuildComponentRecouceBurnFinishRBJob;
        // A missing burner is logged by GetBuildComponent, then the ?. call skips it.
        GetBuildComponent<BuildComponentResourceBurner>(nts.NTIdentityIDBuildComponent)?.NTFinishRBJob(nts);
    }

    #endregion Resource burner

    #region Power and reactor

    /// <summary>
    /// Server: a power switch took its wanted state (NTSetStateServer applied it).
    /// </summary>
    public void SendBuildComponentPowerSwitchSetUpdateState(NTS_BuildComponentPowerSwitchSetUpdateState nts)
    {
        // Power switches take no player request in this manager; this message starts on the host.
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_BuildComponentPowerSwitchSetUpdateState { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_BuildComponentPowerSwitchSetUpdateState = nts });
    }

    public void OnNTMS_BuildComponentPowerSwitchSetUpdateState(NTMS_BuildComponentPowerSwitchSetUpdateState ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_BuildComponentPowerSwitchSetUpdateStateAction);
    }

    private void OnNTMS_BuildComponentPowerSwitchSetUpdateStateAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTS_BuildComponentPowerSwitchSetUpdateState nts = ((NTMS_BuildComponentPowerSwitchSetUpdateState)msg).NTS_BuildComponentPowerSwitchSetUpdateState;
        BuildComponentPowerSwitch powerSwitch = GetBuildComponent<BuildComponentPowerSwitch>(nts.NTIdentityIDBuildComponent);
        if (powerSwitch != null)
        {
            powerSwitch.StateUpdateSetFromNTS(nts);
        }
    }

    /// <summary>
    /// Client: asks to link two reactor components.
    /// </summary>
    public void SendBuildComponentReactorComponentConnectClient(NTS_BuildComponentReactorComponentConnect nts)
    {
        // Nothing is linked on this player until the host's NTMS_ message comes back.
        NetworkMsgManager.SendMsgToHost(new NTMC_BuildComponentReactorComponentConnect { NTS_BuildComponentReactorComponentConnect = nts });
    }

    public void OnNTMC_BuildComponentReactorComponentConnect(NTMC_BuildComponentReactorComponentConnect ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        // The sender's id is passed on so BuildReactorManager decides whether the link is allowed.
        // This manager has no rejection message for reactor links.
        BuildReactorManager.NTBuildComponentReactorComponentConnectServer(ntMsg.NTS_BuildComponentReactorComponentConnect, msgInfo.ID);
    }

    /// <summary>
    /// Server: two reactor components were linked.
    /// </summary>
    public void SendBuildComponentReactorComponentConnectServer(NTS_BuildComponentReactorComponentConnect nts)
    {
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_BuildComponentReactorComponentConnect { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_BuildComponentReactorComponentConnect = nts });
    }

    public void OnNTMS_BuildComponentReactorComponentConnect(NTMS_BuildComponentReactorComponentConnect ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_BuildComponentReactorComponentConnectAction);
    }

    private void OnNTMS_BuildComponentReactorComponentConnectAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTS_BuildComponentReactorComponentConnect nts = ((NTMS_BuildComponentReactorComponentConnect)msg).NTS_BuildComponentReactorComponentConnect;
        // Both ends must exist on this player. The || stops at the first miss, so if both are gone
        // only the first id is logged.
        if (GetBuildComponent<BuildComponentReactorComponent>(nts.NTIdentityIDBuildComponent0) == null || GetBuildComponent<BuildComponentReactorComponent>(nts.NTIdentityIDBuildComponent1) == null)
        {
            return;
        }
        // Only the payload goes to the static BuildReactorManager; the two components found above
        // are not passed on.
        BuildReactorManager.NTBuildComponentReactorComponentConnectClient(nts);
    }

    #endregion Power and reactor

    /// <summary>
    /// The build component of type T at ntIdentityID, or null (logged) when this machine has none.
    /// </summary>
    private static T GetBuildComponent<T>(int ntIdentityID) where T : BuildComponent
    {
        T buildComponent = NTIdentityManager.GetObjectAs<T>(ntIdentityID);
        if (buildComponent == null)
        {
            // The log names the requested type and id, for example "BuildComponentBed 42 not
            // found". Null is still returned, so every caller checks it.
            Log.Writeln(Log.NTERR, typeof(T).Name + " " + ntIdentityID + " not found");
        }
        return buildComponent;
    }
}
