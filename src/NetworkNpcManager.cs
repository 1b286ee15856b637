using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Messages about what creatures carry: picking up item containers and item units, equipping and
/// unequipping weapons and ammo. The server decides and applies these (ItemContainerManager) and
/// sends them to every other player, numbered so they are replayed in order. A player's wish to
/// drop a weapon goes to the server first; a rejected wish goes back to that player only.
/// </summary>
public class NetworkNpcManager : MonoBehaviour
{
    public NetworkMsgManager NetworkMsgManager;

    /// <summary>
    /// Order of the numbered NTMS_ messages of this manager.
    /// </summary>
    public NTSequenzedControllerNormal NTSequenzedController = new NTSequenzedControllerNormal();

    /// <summary>
    /// Server: the player whose unequip request is being handled right now; its rejections go to it
    /// alone. Null outside such a request (then rejections go to every player).
    /// </summary>
    private NetworkConnection networkConnectionRequest;

    public void Init(NetworkMsgManager networkMsgManager)
    {
        NetworkMsgManager = networkMsgManager;
    }

    public void ResetToNull()
    {
        NTSequenzedController.ResetToNull();
        networkConnectionRequest = null;
    }

    #region Pick up

    /// <summary>
    /// Server: a creature took (part of) an item container.
    /// </summary>
    public void SendCreaturePickUpItemContainer(NTS_CreaturePickUpItemContainer nts)
    {
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_CreaturePickUpItemContainer { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_CreaturePickUpItemContainer = nts });
    }

    public void OnNTMS_CreaturePickUpItemContainer(NTMS_CreaturePickUpItemContainer ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_CreaturePickUpItemContainerAction);
    }

    private void OnNTMS_CreaturePickUpItemContainerAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        ItemContainerManager.ItemContainerCollectorActionClient(((NTMS_CreaturePickUpItemContainer)msg).NTS_CreaturePickUpItemContainer);
    }

    /// <summary>
    /// Server: a creature was given an item unit directly.
    /// </summary>
    public void SendCreaturePickUpItemUnit(NTS_CreaturePickUpItemUnit nts)
    {
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_CreaturePickUpItemUnit { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_CreaturePickUpItemUnit = nts });
    }

    public void OnNTMS_CreaturePickUpItemUnit(NTMS_CreaturePickUpItemUnit ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_CreaturePickUpItemUnitAction);
    }

    private void OnNTMS_CreaturePickUpItemUnitAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        ItemContainerManager.ItemUnitAddCreatureActionClient(((NTMS_CreaturePickUpItemUnit)msg).NTS_CreaturePickUpItemUnit);
    }

    #endregion Pick up

    #region Equip

    /// <summary>
    /// Server: an npc equipped a weapon or ammo (from the ground or from a build component).
    /// </summary>
    public void SendCreatureEquipItemServer(NTS_CreatureEquipItem nts)
    {
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_CreatureEquipItem { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_CreatureEquipItem = nts });
    }

    /// <summary>
    /// Server: a skill attribute of an npc unlocked (NpcAttributeManager).
    /// </summary>
    public void SendNpcSkillAttributeSetServer(NTS_NpcSkillAttributeSet nts)
    {
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_NpcSkillAttributeSet { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_NpcSkillAttributeSet = nts });
    }

    public void OnNTMS_NpcSkillAttributeSet(NTMS_NpcSkillAttributeSet ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_NpcSkillAttributeSetAction);
    }

    private void OnNTMS_NpcSkillAttributeSetAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NpcAttributeManager.NTSetNpcSkillAttribute(((NTMS_NpcSkillAttributeSet)msg).NTS_NpcSkillAttributeSet);
    }

    public void OnNTMS_CreatureEquipItem(NTMS_CreatureEquipItem ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_CreatureEquipItemAction);
    }

    private void OnNTMS_CreatureEquipItemAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        MainManager.ItemContainerManager.EquipItemContainerClient(((NTMS_CreatureEquipItem)msg).NTS_CreatureEquipItem);
    }

    /// <summary>
    /// Client: asks to drop the weapon, block weapon or ammo (Type) of one of its npcs.
    /// </summary>
    public void SendCreatureUnequipItemClient(NTS_CreatureUnequipItem nts)
    {
        NetworkMsgManager.SendMsgToHost(new NTMC_CreatureUnequipItem { NTS_CreatureUnequipItem = nts });
    }

    /// <summary>
    /// Server: only the owner of the npc may drop its items; ItemContainerManager checks the rest
    /// and answers with SendCreatureUnequipItemServer or SendCreatureUnequipItemInvalidServer.
    /// </summary>
    public void OnNTMC_CreatureUnequipItem(NTMC_CreatureUnequipItem ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        NTS_CreatureUnequipItem nts = ntMsg.NTS_CreatureUnequipItem;
        networkConnectionRequest = msgInfo.NetworkConnection;
        Npc npc = NTIdentityManager.GetObjectAs<Npc>(nts.NTIdentityIDCreature);
        if (npc == null || npc.NTIdentity.OwnerID != msgInfo.ID)
        {
            SendCreatureUnequipItemInvalidServer(new NTS_CreatureUnequipItemInvalid { NTIdentityIDCreature = nts.NTIdentityIDCreature, Type = nts.Type });
        }
        else
        {
            MainManager.ItemContainerManager.UnequipItemContainerServer(nts);
        }
        networkConnectionRequest = null;
    }

    /// <summary>
    /// Server: an npc dropped a weapon or ammo; the dropped items lie on the ground now.
    /// </summary>
    public void SendCreatureUnequipItemServer(NTS_CreatureUnequipItem nts)
    {
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_CreatureUnequipItem { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_CreatureUnequipItem = nts });
    }

    public void OnNTMS_CreatureUnequipItem(NTMS_CreatureUnequipItem ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_CreatureUnequipItemAction);
    }

    private void OnNTMS_CreatureUnequipItemAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        MainManager.ItemContainerManager.UnequipItemContainerClient(((NTMS_CreatureUnequipItem)msg).NTS_CreatureUnequipItem);
    }

    /// <summary>
    /// Server: a drop request was rejected (the server has cleared its own wait already). It goes
    /// to the player who asked (while its request is handled), else to every other player; only the
    /// npc's owner waits for it.
    /// </summary>
    public void SendCreatureUnequipItemInvalidServer(NTS_CreatureUnequipItemInvalid nts)
    {
        NTMS_CreatureUnequipItemInvalid msg = new NTMS_CreatureUnequipItemInvalid { NTS_CreatureUnequipItemInvalid = nts };
        if (networkConnectionRequest != null)
        {
            NetworkMsgManager.SendMsgToClient(networkConnectionRequest, msg);
        }
        else
        {
            NetworkMsgManager.SendMsgToAllClientsExceptMain(msg);
        }
    }

    /// <summary>
    /// Rejections are not numbered: handled at once.
    /// </summary>
    public void OnNTMS_CreatureUnequipItemInvalid(NTMS_CreatureUnequipItemInvalid ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        if (NTIdentityManager.GetObjectAs<Npc>(ntMsg.NTS_CreatureUnequipItemInvalid.NTIdentityIDCreature) == null)
        {
            return;
        }
        MainManager.ItemContainerManager.UnequipItemContainerClientInvalid(ntMsg.NTS_CreatureUnequipItemInvalid);
    }

    #endregion Equip
}
