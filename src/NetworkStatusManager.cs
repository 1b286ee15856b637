/*
 * Sends status changes the server has already applied on to the other players, and replays them on
 * each client. Each Send*Server method stamps its message with the next number from the one
 * NTSequenzedController and sends it to every client except the main one. Each matching On*
 * handler passes that number, the message and a private Action method to the same controller's
 * Execute. The Action method casts the message back, writes the log line and applies the payload
 * through the combat, status, NPC, item or mood code. Init must run first, because every send and
 * every log call goes through NetworkMsgManager.
 */
using UnityEngine;

/// <summary>
/// Health of objects other than creatures (build components, plants) as the server computes it
/// after damage, a creature's main state (normal, immobilized, dead, with the piles it drops), its
/// injuries, food, rest, treatments and moods: the server has set it already and sends it to every
/// other player, numbered so the changes arrive in order.
/// </summary>
public class NetworkStatusManager : MonoBehaviour
{
    /// <summary>
    /// Set only by Init, so a send or a received message before Init finds it null.
    /// </summary>
    public NetworkMsgManager NetworkMsgManager;

    /// <summary>
    /// Order of the NTMS_ messages of this manager.
    /// </summary>
    public NTSequenzedControllerNormal NTSequenzedController = new NTSequenzedControllerNormal();

    public void Init(NetworkMsgManager networkMsgManager)
    {
        NetworkMsgManager = networkMsgManager;
    }

    /// <summary>
    /// Resets the one controller that both numbers the outgoing messages and orders the incoming
    /// ones, so sending and replay restart from the same state.
    /// </summary>
    public void ResetToNull()
    {
        NTSequenzedController.ResetToNull();
    }

    /// <summary>
    /// Server: the health of an object after damage.
    /// </summary>
    public void SendDamageStatusControllerServer(NTS_DamageStatusControllerServer nts)
    {
        // The number is taken when the message is sent. The order of the Send calls across all
        // eight message kinds of this class is therefore the order in which every client applies
        // them.
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_DamageStatusControllerServer { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_DamageStatusControllerServer = nts });
    }

    public void OnNTMS_DamageStatusControllerServer(NTMS_DamageStatusControllerServer ntMsg, NTMsgInfo msgInfo)
    {
        // Execute hands the same message and info back to the Action method, which is why the
        // Action method's cast back to NTMS_DamageStatusControllerServer holds.
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_DamageStatusControllerServerAction);
    }

    private void OnNTMS_DamageStatusControllerServerAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        CombatManager.NT_DamageStatusController(((NTMS_DamageStatusControllerServer)msg).NTS_DamageStatusControllerServer);
    }

    /// <summary>
    /// Server: a creature's main state changed (StatusManager applied it), with the piles it dropped.
    /// </summary>
    public void SendCreatureMainStatusUpdateServer(NTS_CreatureMainStatusUpdate nts)
    {
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_CreatureMainStatusUpdate { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_CreatureMainStatusUpdate = nts });
    }

    public void OnNTMS_CreatureMainStatusUpdate(NTMS_CreatureMainStatusUpdate ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_CreatureMainStatusUpdateAction);
    }

    private void OnNTMS_CreatureMainStatusUpdateAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTS_CreatureMainStatusUpdate nts = ((NTMS_CreatureMainStatusUpdate)msg).NTS_CreatureMainStatusUpdate;
        // GetObjectAs gives null when the identity id names no Creature on this client; only the
        // state and NPC updates below are then skipped.
        Creature creature = NTIdentityManager.GetObjectAs<Creature>(nts.NTIdentityIDCreature);
        if (creature != null)
        {
            // The sent type is cast straight to StatusController.STATE, so server and client must
            // share that enum's numbering. State is written before NpcManager gets the full state
            // object.
            Creature.TryGetStatusControllerOfCreature(creature).State = (StatusController.STATE)nts.NTS_CreatureStatusState.Type;
            MainManager.NpcManager.SetCreatureMainStatusUpdate(creature, nts.NTS_CreatureStatusState);
        }
        // Runs even when the creature was not found, so the dropped piles still spawn. The payload
        // is passed by ref, so the spawn call may change the field inside nts.
        ItemCreator.SpawnItemContrainersClient(ref nts.NTS_ItemContainersSpawn);
    }

    /// <summary>
    /// Server: an injury hit a creature (StatusManager applied it).
    /// </summary>
    public void SendSEInjuryAddServer(NTS_SEInjuryAdd nts)
    {
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_SEInjuryAdd { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_SEInjuryAdd = nts });
    }

    public void OnNTMS_SEInjuryAdd(NTMS_SEInjuryAdd ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_SEInjuryAddAction);
    }

    private void OnNTMS_SEInjuryAddAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTS_SEInjuryAdd nts = ((NTMS_SEInjuryAdd)msg).NTS_SEInjuryAdd;
        // The lookup result goes straight into TryGetStatusControllerOfCreature; when no
        // controller comes back, the null check below drops the injury on this client.
        CreatureStatusController statusController = Creature.TryGetStatusControllerOfCreature(NTIdentityManager.GetObjectAs<Creature>(nts.NTIdentityIDObject));
        if (statusController != null)
        {
            // An SEID of -1 passes no item effect (null). Any other id is looked up, and because
            // of 'as' it also yields null when that effect is not an ItemSEInjury.
            StatusManager.NTAddSEInjury(statusController, nts, nts.SEID == -1 ? null : ItemDataBase.GetItemSEByID(nts.SEID) as ItemSEInjury, 0f);
        }
    }

    /// <summary>
    /// Server: a creature's food value after it ate.
    /// </summary>
    public void SendSEConsumeControllerUpdateServer(NTS_SEConsumeControllerUpdate nts)
    {
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_SEConsumeControllerUpdate { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_SEConsumeControllerUpdate = nts });
    }

    public void OnNTMS_SEConsumeControllerUpdate(NTMS_SEConsumeControllerUpdate ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_SEConsumeControllerUpdateAction);
    }

    private void OnNTMS_SEConsumeControllerUpdateAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTS_SEConsumeControllerUpdate nts = ((NTMS_SEConsumeControllerUpdate)msg).NTS_SEConsumeControllerUpdate;
        CreatureStatusController statusController = Creature.TryGetStatusControllerOfCreature(NTIdentityManager.GetObjectAs<Creature>(nts.NTIdentityIDObject));
        if (statusController != null)
        {
            // The server's value is set outright, not added, so after each update the client's
            // food value equals the one the server sent.
            statusController.StatusFoodController.SetValue(nts.NewValue);
        }
    }

    /// <summary>
    /// Server: how a creature stays in a bed.
    /// </summary>
    public void SendSERestControllerUpdateServer(NTS_SERestControllerUpdate nts)
    {
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_SERestControllerUpdate { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_SERestControllerUpdate = nts });
    }

    public void OnNTMS_SERestControllerUpdate(NTMS_SERestControllerUpdate ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_SERestControllerUpdateAction);
    }

    private void OnNTMS_SERestControllerUpdateAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTS_SERestControllerUpdate nts = ((NTMS_SERestControllerUpdate)msg).NTS_SERestControllerUpdate;
        CreatureStatusController statusController = Creature.TryGetStatusControllerOfCreature(NTIdentityManager.GetObjectAs<Creature>(nts.NTIdentityIDObject));
        if (statusController != null)
        {
            // Type is cast to SE_STAY_CONTROLLER_UPDATE_TYPE, so both sides must share that enum's
            // numbering. Type2 and HealingFactor pass through unchanged.
            StatusManager.NTSERestControllerUpdate(statusController, (StatusManager.SE_STAY_CONTROLLER_UPDATE_TYPE)nts.Type, nts.Type2, nts.HealingFactor);
        }
    }

    /// <summary>
    /// Server: a body's decay reached its decompose stage.
    /// </summary>
    public void SendSEDecayUpdateServer(NTS_SEDecayUpdate nts)
    {
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_SEDecayUpdate { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_SEDecayUpdate = nts });
    }

    public void OnNTMS_SEDecayUpdate(NTMS_SEDecayUpdate ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_SEDecayUpdateAction);
    }

    private void OnNTMS_SEDecayUpdateAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTS_SEDecayUpdate nts = ((NTMS_SEDecayUpdate)msg).NTS_SEDecayUpdate;
        CreatureStatusController statusController = Creature.TryGetStatusControllerOfCreature(NTIdentityManager.GetObjectAs<Creature>(nts.NTIdentityIDObject));
        if (statusController != null)
        {
            // The flag takes the sent value, so the same message can turn decomposing on or off.
            statusController.SetDecomposing(nts.IsDecomposing);
        }
    }

    /// <summary>
    /// Server: a doctor treated a patient.
    /// </summary>
    public void SendSEMedicateServer(NTS_SEMedicate nts)
    {
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_SEMedicate { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_SEMedicate = nts });
    }

    public void OnNTMS_SEMedicate(NTMS_SEMedicate ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_SEMedicateAction);
    }

    private void OnNTMS_SEMedicateAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTS_SEMedicate nts = ((NTMS_SEMedicate)msg).NTS_SEMedicate;
        CreatureStatusController statusController = Creature.TryGetStatusControllerOfCreature(NTIdentityManager.GetObjectAs<Creature>(nts.NTIdentityIDObject));
        if (statusController != null)
        {
            StatusManager.NTMedicate(statusController, nts.MedicateValue, nts.MedicatePoisoningValue, nts.SEID);
        }
        // The skill sync sits outside the null check, so the doctor's skill change is applied even
        // when the patient is not found on this client.
        NpcAttributeManager.NTAddSkillToNpcCheckServerToClient(nts.NTS_NpcSkillSyncInfo);
    }

    /// <summary>
    /// Server: a mood added to a creature (MoodManager added it).
    /// </summary>
    public void SendSMTemporaryServer(NTS_SMTemporary nts)
    {
        NetworkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_SMTemporary { SequenzID = NTSequenzedController.CreateSequenzID(), NTS_SMTemporary = nts });
    }

    public void OnNTMS_SMTemporary(NTMS_SMTemporary ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedController.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_SMTemporaryAction);
    }

    private void OnNTMS_SMTemporaryAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        NTS_SMTemporary nts = ((NTMS_SMTemporary)msg).NTS_SMTemporary;
        // The mood is stamped with this client's game time at replay, not with the time the server
        // sent it. The cause type is cast to SMBase.CAUSEOBJECTTYPE, so both sides must share that
        // numbering.
        MoodManager.TryADDSMSelf(Creature.TryGetStatusControllerOfCreature(NTIdentityManager.GetObjectAs<Creature>(nts.NTIdentityIDObject)), nts.ItemID, NTTimeManager.NTTimeGame, (SMBase.CAUSEOBJECTTYPE)nts.NTCauseType, nts.NTCauseObjectID, nts.MoodValue);
    }
}
