/*
 * Carries the AI event traffic between the server and the players in two directions. A player's
 * request is an NTMC_ message that the server handles as it arrives, acting for the sender's id.
 * On the server itself, the same request skips the network and calls the server handler with the
 * own owner id. Server decisions are NTMS_ messages sent to every player except the host's own,
 * each stamped from the one static send counter, so all of them form a single numbered stream
 * across every message type. Each receiving handler passes its message through
 * NTSequenzedControllerReceive, whose callback casts it back and hands the payload to the matching
 * client method of the event, trade or relationship manager.
 */
using UnityEngine;

/// <summary>
/// Messages about the AI events of the world (attacks, requests, break downs, trades, talks,
/// quests, animal events) and the trades with traders and between players. The server runs the
/// events and applies every decision itself; every other player replays them in the order sent.
/// A player's reply, command or trade goes to the server as a request (...FromClient); the answer
/// comes back to everybody (...FromServer). The sending side is static because its callers are;
/// NetworkMainManager holds the instance that receives.
/// </summary>
public class NetworkAIEventManager : MonoBehaviour
{
    /// <summary>
    /// Set once by Init and used only by the receiving handlers for their log lines. The static
    /// senders have no instance, so they look the manager up again through GetNetworkMsgManager
    /// instead of reading this field.
    /// </summary>
    public NetworkMsgManager NetworkMsgManager;

    /// <summary>
    /// Order of the NTMS_ messages of this manager (shared by the sending side).
    /// </summary>
    public static NTSequenzedControllerNormal NTSequenzedControllerSend = new NTSequenzedControllerNormal();

    /// <summary>
    /// Order in which this machine replays the received messages.
    /// </summary>
    public NTSequenzedControllerNormal NTSequenzedControllerReceive = new NTSequenzedControllerNormal();

    /// <summary>
    /// Must run before the first message is handled, because every handler logs through
    /// NetworkMsgManager; a handler running before Init would find the field null.
    /// </summary>
    public void Init(NetworkMsgManager networkMsgManager)
    {
        // The same NetworkMsgManager that the NetworkMainManager holds, so the handlers log
        // through the manager that delivered the message.
        NetworkMsgManager = networkMsgManager;
    }

    public void ResetToNull()
    {
        // The send counter is static, so resetting any instance restarts the numbering for every
        // sender of this manager. Server and players must reset at the same point: a player
        // expecting 0 while the server sends from 10 would hold every message in its waiting list
        // and run none.
        NTSequenzedControllerSend.ResetToNull();
        // Also drops every message still held back for a missing earlier number, so nothing from
        // the old session runs in the new one.
        NTSequenzedControllerReceive.ResetToNull();
    }

    #region Requests of players

    /// <summary>
    /// Request: a player replies in a talk event. The host's own player asks the server directly, a client over the network.
    /// </summary>
    public static void SendAIEventInteractionActionFromClient(NTS_AIEventInteractionAction nts)
    {
        // IsServer is also true in a single player game, so a single player request always takes
        // this path and needs no network manager.
        if (NTSettings.IsServer())
        {
            // The host's own owner id takes the place that the sender's connection id takes in the
            // networked path below, so both paths reach the same server method.
            AIEventManager.AIEventInteractionActionFromClientServer(nts, NTSettings.MAIN_OWNER_ID);
            return;
        }
        // Only a client reaches this point; its request must cross the network because the server
        // state lives on the host.
        NetworkMsgManager networkMsgManager = GetNetworkMsgManager();
        if (networkMsgManager == null)
        {
            // Without a NetworkMainManager the request is dropped without a log line, and the
            // player sees no answer.
            return;
        }
        // NTMC_ requests carry no sequence number; the server handles them in the order they
        // arrive, with no waiting or repeat check.
        networkMsgManager.SendMsgToHost(new NTMC_AIEventInteractionAction { NTS_AIEventInteractionAction = nts });
    }

    /// <summary>
    /// Server: the request acts for the player who sent it.
    /// </summary>
    public void OnNTMC_AIEventInteractionAction(NTMC_AIEventInteractionAction ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        // msgInfo.ID stands where MAIN_OWNER_ID stands in the direct path, so the server acts for
        // the connection the message came from rather than for an id in the payload.
        AIEventManager.AIEventInteractionActionFromClientServer(ntMsg.NTS_AIEventInteractionAction, msgInfo.ID);
    }

    /// <summary>
    /// Request: a player gives one of its events a command. The host's own player asks the server directly, a client over the network.
    /// </summary>
    public static void SendAIEventOwnerTypeActionFromClient(NTS_AIEventOwnerTypeAction nts)
    {
        if (NTSettings.IsServer())
        {
            // Same split as for talk replies: the host's command goes straight to the server
            // method with its own id.
            AIEventManager.AIEventOwnerTypeActionFromClientServer(nts, NTSettings.MAIN_OWNER_ID);
            return;
        }
        NetworkMsgManager networkMsgManager = GetNetworkMsgManager();
        if (networkMsgManager == null)
        {
            return;
        }
        // The command is only a request; the player applies nothing locally and waits for the
        // server's NTMS_AIEventOwnerTypeAction.
        networkMsgManager.SendMsgToHost(new NTMC_AIEventOwnerTypeAction { NTS_AIEventOwnerTypeAction = nts });
    }

    /// <summary>
    /// Server: the request acts for the player who sent it.
    /// </summary>
    public void OnNTMC_AIEventOwnerTypeAction(NTMC_AIEventOwnerTypeAction ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        // The sender's connection id decides whose event the command is applied to.
        AIEventManager.AIEventOwnerTypeActionFromClientServer(ntMsg.NTS_AIEventOwnerTypeAction, msgInfo.ID);
    }

    /// <summary>
    /// Request: a player trades with a trader. The host's own player asks the server directly, a client over the network.
    /// </summary>
    public static void SendAIEventTradeActionFromClient(NTS_AIEventTradeActionFromClient nts)
    {
        if (NTSettings.IsServer())
        {
            // Trades with traders are handled by AITF rather than AIEventManager, with the same
            // direct call on the host.
            AITF.AIEventTradeActionFromClientServer(nts, NTSettings.MAIN_OWNER_ID);
            return;
        }
        NetworkMsgManager networkMsgManager = GetNetworkMsgManager();
        if (networkMsgManager == null)
        {
            return;
        }
        // As with the other requests, nothing changes on this player until the server's answer
        // comes back in the ordered stream.
        networkMsgManager.SendMsgToHost(new NTMC_AIEventTradeActionFromClient { NTS_AIEventTradeActionFromClient = nts });
    }

    /// <summary>
    /// Server: the request acts for the player who sent it.
    /// </summary>
    public void OnNTMC_AIEventTradeActionFromClient(NTMC_AIEventTradeActionFromClient ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        // The trade is checked and applied for the sending connection's id.
        AITF.AIEventTradeActionFromClientServer(ntMsg.NTS_AIEventTradeActionFromClient, msgInfo.ID);
    }

    /// <summary>
    /// Request: a player acts in a trade between players. The host's own player asks the server directly, a client over the network.
    /// </summary>
    public static void SendAIEventPlayerTradeActionFromClient(NTS_AIEventPlayerTradeActionFromClient nts)
    {
        if (NTSettings.IsServer())
        {
            // Trades between players go to AITF too; the host's action uses its own owner id like
            // any other request.
            AITF.AIEventPlayerTradeActionFromClientServer(nts, NTSettings.MAIN_OWNER_ID);
            return;
        }
        NetworkMsgManager networkMsgManager = GetNetworkMsgManager();
        if (networkMsgManager == null)
        {
            return;
        }
        networkMsgManager.SendMsgToHost(new NTMC_AIEventPlayerTradeActionFromClient { NTS_AIEventPlayerTradeActionFromClient = nts });
    }

    /// <summary>
    /// Server: the request acts for the player who sent it.
    /// </summary>
    public void OnNTMC_AIEventPlayerTradeActionFromClient(NTMC_AIEventPlayerTradeActionFromClient ntMsg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogServer(msgInfo);
        // The acting player is the sender's connection id, so one player cannot act for another's
        // side of the trade through this path.
        AITF.AIEventPlayerTradeActionFromClientServer(ntMsg.NTS_AIEventPlayerTradeActionFromClient, msgInfo.ID);
    }

    /// <summary>
    /// Server: the command of the owner aiPlayerID for one of its events (applied here already).
    /// </summary>
    public static void SendAIEventOwnerTypeActionFromServer(NTS_AIEventOwnerTypeAction nts, int aiPlayerID)
    {
        // Every server send repeats this lookup, because the static callers have no instance to
        // read the field from.
        NetworkMsgManager networkMsgManager = GetNetworkMsgManager();
        if (networkMsgManager == null)
        {
            // The return comes before CreateSequenzID, so no number is spent on a message that is
            // never sent. A spent but unsent number would leave a gap, and players would hold
            // every later message forever, waiting for it.
            return;
        }
        // The host's own player is skipped because the server already applied the command. If this
        // message takes number 7, the next decision of any type takes 8.
        networkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_AIEventOwnerTypeAction { SequenzID = NTSequenzedControllerSend.CreateSequenzID(), AIPlayerID = aiPlayerID, NTS_AIEventOwnerTypeAction = nts });
    }

    public void OnNTMS_AIEventOwnerTypeAction(NTMS_AIEventOwnerTypeAction ntMsg, NTMsgInfo msgInfo)
    {
        // Execute runs the callback now, later or not at all. If 8 arrives before 7, 8 is held;
        // when 7 arrives, 7 runs and then 8 in the same call. A second copy of 7 is logged and
        // dropped.
        NTSequenzedControllerReceive.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_AIEventOwnerTypeActionAction);
    }

    private void OnNTMS_AIEventOwnerTypeActionAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        // The cast holds because Execute hands back the same object this handler passed in, which
        // arrived as an NTMS_AIEventOwnerTypeAction.
        NTMS_AIEventOwnerTypeAction ntMsg = (NTMS_AIEventOwnerTypeAction)msg;
        // The owner comes from the AIPlayerID the server wrote into the message, because on a
        // player the message arrives from the server, not from the player who gave the command.
        AIEventManager.AIEventOwnerTypeActionFromServerClient(ntMsg.NTS_AIEventOwnerTypeAction, ntMsg.AIPlayerID);
    }

    #endregion Requests of players

    #region Server decisions

    /// <summary>
    /// Server: a colonist request event started or changed (applied here already).
    /// </summary>
    public static void SendAIEventColonistRequestServer(NTS_AIEventColonistRequest nts)
    {
        NetworkMsgManager networkMsgManager = GetNetworkMsgManager();
        if (networkMsgManager == null)
        {
            return;
        }
        // Colonist requests share the one counter with every other decision of this manager, so
        // their order relative to attacks or removals is kept on every player.
        networkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_AIEventColonistRequest { SequenzID = NTSequenzedControllerSend.CreateSequenzID(), NTS_AIEventColonistRequest = nts });
    }

    public void OnNTMS_AIEventColonistRequest(NTMS_AIEventColonistRequest ntMsg, NTMsgInfo msgInfo)
    {
        // A held message is stored together with its callback, so a colonist request waiting for
        // an earlier number later runs this same callback.
        NTSequenzedControllerReceive.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_AIEventColonistRequestAction);
    }

    private void OnNTMS_AIEventColonistRequestAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        AIEventManager.NT_AIEventColonistRequestClient(((NTMS_AIEventColonistRequest)msg).NTS_AIEventColonistRequest);
    }

    /// <summary>
    /// Server: an enemy attack is being prepared (applied here already).
    /// </summary>
    public static void SendAIEventEnemyAttackPrepareServer(NTS_AIEventEnemyAttackPrepare nts)
    {
        NetworkMsgManager networkMsgManager = GetNetworkMsgManager();
        if (networkMsgManager == null)
        {
            return;
        }
        // The prepare and the later attack take consecutive or later numbers from the same
        // counter. A player always applies the prepare first, even if the network delivers the
        // attack first.
        networkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_AIEventEnemyAttackPrepare { SequenzID = NTSequenzedControllerSend.CreateSequenzID(), NTS_AIEventEnemyAttackPrepare = nts });
    }

    public void OnNTMS_AIEventEnemyAttackPrepare(NTMS_AIEventEnemyAttackPrepare ntMsg, NTMsgInfo msgInfo)
    {
        // An attack that overtakes its prepare waits in the receive controller until the prepare's
        // number has run.
        NTSequenzedControllerReceive.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_AIEventEnemyAttackPrepareAction);
    }

    private void OnNTMS_AIEventEnemyAttackPrepareAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        AIEventManager.NT_AIEventEnemyAttackPrepareClient(((NTMS_AIEventEnemyAttackPrepare)msg).NTS_AIEventEnemyAttackPrepare);
    }

    /// <summary>
    /// Server: an enemy attack started (applied here already).
    /// </summary>
    public static void SendAIEventEnemyAttackServer(NTS_AIEventEnemyAttack nts)
    {
        NetworkMsgManager networkMsgManager = GetNetworkMsgManager();
        if (networkMsgManager == null)
        {
            return;
        }
        // Sent after the server has started the attack, so its number is higher than that of any
        // earlier message about the same attack.
        networkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_AIEventEnemyAttack { SequenzID = NTSequenzedControllerSend.CreateSequenzID(), NTS_AIEventEnemyAttack = nts });
    }

    public void OnNTMS_AIEventEnemyAttack(NTMS_AIEventEnemyAttack ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedControllerReceive.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_AIEventEnemyAttackAction);
    }

    private void OnNTMS_AIEventEnemyAttackAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        // Runs only when all earlier decisions of this stream have run on this player.
        AIEventManager.NT_AIEventEnemyAttackClient(((NTMS_AIEventEnemyAttack)msg).NTS_AIEventEnemyAttack);
    }

    /// <summary>
    /// Server: a colonist broke down (applied here already).
    /// </summary>
    public static void SendAIEventColonistBreakDownServer(NTS_AIEventColonistBreakDown nts)
    {
        NetworkMsgManager networkMsgManager = GetNetworkMsgManager();
        if (networkMsgManager == null)
        {
            return;
        }
        // A break down is numbered like every other decision; a player missing an earlier number
        // holds it until that number arrives.
        networkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_AIEventColonistBreakDown { SequenzID = NTSequenzedControllerSend.CreateSequenzID(), NTS_AIEventColonistBreakDown = nts });
    }

    public void OnNTMS_AIEventColonistBreakDown(NTMS_AIEventColonistBreakDown ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedControllerReceive.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_AIEventColonistBreakDownAction);
    }

    private void OnNTMS_AIEventColonistBreakDownAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        AIEventManager.NT_AIEventColonistBreakDownClient(((NTMS_AIEventColonistBreakDown)msg).NTS_AIEventColonistBreakDown);
    }

    /// <summary>
    /// Server: a player lost the game (applied here already).
    /// </summary>
    public static void SendAIEventGameOverServer(NTS_AIEventGameOver nts)
    {
        NetworkMsgManager networkMsgManager = GetNetworkMsgManager();
        if (networkMsgManager == null)
        {
            return;
        }
        // Game over travels in the same stream, so every decision sent before it has already run
        // on a player when it is applied.
        networkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_AIEventGameOver { SequenzID = NTSequenzedControllerSend.CreateSequenzID(), NTS_AIEventGameOver = nts });
    }

    public void OnNTMS_AIEventGameOver(NTMS_AIEventGameOver ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedControllerReceive.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_AIEventGameOverAction);
    }

    private void OnNTMS_AIEventGameOverAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        // Players apply the game over from the payload; the host's own player already had it
        // applied on the server.
        AIEventManager.NT_AIEventGameOverClient(((NTMS_AIEventGameOver)msg).NTS_AIEventGameOver);
    }

    /// <summary>
    /// Server: a lightning strike hit (applied here already).
    /// </summary>
    public static void SendAIEventLightingStrikeServer(NTS_AIEventLightingStrike nts)
    {
        NetworkMsgManager networkMsgManager = GetNetworkMsgManager();
        if (networkMsgManager == null)
        {
            return;
        }
        // Its place in the stream keeps the strike in order with the events sent around it on
        // every player.
        networkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_AIEventLightingStrike { SequenzID = NTSequenzedControllerSend.CreateSequenzID(), NTS_AIEventLightingStrike = nts });
    }

    public void OnNTMS_AIEventLightingStrike(NTMS_AIEventLightingStrike ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedControllerReceive.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_AIEventLightingStrikeAction);
    }

    private void OnNTMS_AIEventLightingStrikeAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        AIEventManager.NT_AIEventLightingStrikeClient(((NTMS_AIEventLightingStrike)msg).NTS_AIEventLightingStrike);
    }

    /// <summary>
    /// Server: a trade between players was offered (applied here already).
    /// </summary>
    public static void SendAIEventPlayerTradeServer(NTS_AIEventPlayerTrade nts)
    {
        NetworkMsgManager networkMsgManager = GetNetworkMsgManager();
        if (networkMsgManager == null)
        {
            return;
        }
        // The offer and the later answers to actions in it share the stream, so a player never
        // runs an answer before the offer it belongs to.
        networkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_AIEventPlayerTrade { SequenzID = NTSequenzedControllerSend.CreateSequenzID(), NTS_AIEventPlayerTrade = nts });
    }

    public void OnNTMS_AIEventPlayerTrade(NTMS_AIEventPlayerTrade ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedControllerReceive.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_AIEventPlayerTradeAction);
    }

    private void OnNTMS_AIEventPlayerTradeAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        // The offer goes to AIEventManager, while the actions in it are answered through AITF
        // below.
        AIEventManager.NT_AIEventPlayerTradeClient(((NTMS_AIEventPlayerTrade)msg).NTS_AIEventPlayerTrade);
    }

    /// <summary>
    /// Server: a relationship event started (applied here already).
    /// </summary>
    public static void SendAIEventRelationShipServer(NTS_AIEventRelationShip nts)
    {
        NetworkMsgManager networkMsgManager = GetNetworkMsgManager();
        if (networkMsgManager == null)
        {
            return;
        }
        networkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_AIEventRelationShip { SequenzID = NTSequenzedControllerSend.CreateSequenzID(), NTS_AIEventRelationShip = nts });
    }

    public void OnNTMS_AIEventRelationShip(NTMS_AIEventRelationShip ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedControllerReceive.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_AIEventRelationShipAction);
    }

    private void OnNTMS_AIEventRelationShipAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        AIEventManager.NT_AIEventRelationShipClient(((NTMS_AIEventRelationShip)msg).NTS_AIEventRelationShip);
    }

    /// <summary>
    /// Server: two colonists became partners, married or broke up (applied here already).
    /// </summary>
    public static void SendAIRSManagerNpcRelationShipPartnerServer(NTS_AIRSManagerNpcRelationShipPartner nts)
    {
        NetworkMsgManager networkMsgManager = GetNetworkMsgManager();
        if (networkMsgManager == null)
        {
            return;
        }
        // Partner changes use the same counter as the events, so they keep their order relative to
        // the talk and relationship events sent around them.
        networkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_AIRSManagerNpcRelationShipPartner { SequenzID = NTSequenzedControllerSend.CreateSequenzID(), NTS_AIRSManagerNpcRelationShipPartner = nts });
    }

    public void OnNTMS_AIRSManagerNpcRelationShipPartner(NTMS_AIRSManagerNpcRelationShipPartner ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedControllerReceive.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_AIRSManagerNpcRelationShipPartnerAction);
    }

    private void OnNTMS_AIRSManagerNpcRelationShipPartnerAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        // Relationship partner changes go to AIRelationShipManager rather than to AIEventManager.
        AIRelationShipManager.NTSetReleationShipClient(((NTMS_AIRSManagerNpcRelationShipPartner)msg).NTS_AIRSManagerNpcRelationShipPartner);
    }

    /// <summary>
    /// Server: a colonist met a trader at a market table (applied here already).
    /// </summary>
    public static void SendAIEventInteractionServer(NTS_AIEventInteraction nts)
    {
        NetworkMsgManager networkMsgManager = GetNetworkMsgManager();
        if (networkMsgManager == null)
        {
            return;
        }
        // The meeting at the market table is numbered before any later talk answer the server
        // sends about it.
        networkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_AIEventInteraction { SequenzID = NTSequenzedControllerSend.CreateSequenzID(), NTS_AIEventInteraction = nts });
    }

    public void OnNTMS_AIEventInteraction(NTMS_AIEventInteraction ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedControllerReceive.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_AIEventInteractionAction);
    }

    private void OnNTMS_AIEventInteractionAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        AIEventManager.NT_AIEventInteractionClient(((NTMS_AIEventInteraction)msg).NTS_AIEventInteraction);
    }

    /// <summary>
    /// Server: a quest event started (applied here already).
    /// </summary>
    public static void SendAIEventQuestServer(NTS_AIEventQuest nts)
    {
        NetworkMsgManager networkMsgManager = GetNetworkMsgManager();
        if (networkMsgManager == null)
        {
            return;
        }
        // A quest start takes the next number like any other decision, so a later removal of the
        // quest cannot overtake it.
        networkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_AIEventQuest { SequenzID = NTSequenzedControllerSend.CreateSequenzID(), NTS_AIEventQuest = nts });
    }

    public void OnNTMS_AIEventQuest(NTMS_AIEventQuest ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedControllerReceive.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_AIEventQuestAction);
    }

    private void OnNTMS_AIEventQuestAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        AIEventManager.NT_AIEventQuestClient(((NTMS_AIEventQuest)msg).NTS_AIEventQuest);
    }

    /// <summary>
    /// Server: an animal herd attacks (applied here already).
    /// </summary>
    public static void SendAIEventAnimalHerdAttackServer(NTS_AIEventAnimalHerdAttack nts)
    {
        NetworkMsgManager networkMsgManager = GetNetworkMsgManager();
        if (networkMsgManager == null)
        {
            return;
        }
        // The herd attack and the animal defend, attack and nest messages all share the single
        // counter.
        networkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_AIEventAnimalHerdAttack { SequenzID = NTSequenzedControllerSend.CreateSequenzID(), NTS_AIEventAnimalHerdAttack = nts });
    }

    public void OnNTMS_AIEventAnimalHerdAttack(NTMS_AIEventAnimalHerdAttack ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedControllerReceive.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_AIEventAnimalHerdAttackAction);
    }

    private void OnNTMS_AIEventAnimalHerdAttackAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        AIEventManager.NT_AIEventAnimalHerdAttackClient(((NTMS_AIEventAnimalHerdAttack)msg).NTS_AIEventAnimalHerdAttack);
    }

    /// <summary>
    /// Server: animals defend themselves (applied here already).
    /// </summary>
    public static void SendAIEventAnimalDefendServer(NTS_AIEventAnimalDefend nts)
    {
        NetworkMsgManager networkMsgManager = GetNetworkMsgManager();
        if (networkMsgManager == null)
        {
            return;
        }
        // Numbered in the same stream as the herd attack and animal attack messages, so players
        // apply them in the order the server sent them.
        networkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_AIEventAnimalDefend { SequenzID = NTSequenzedControllerSend.CreateSequenzID(), NTS_AIEventAnimalDefend = nts });
    }

    public void OnNTMS_AIEventAnimalDefend(NTMS_AIEventAnimalDefend ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedControllerReceive.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_AIEventAnimalDefendAction);
    }

    private void OnNTMS_AIEventAnimalDefendAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        AIEventManager.NT_AIEventAnimalDefendClient(((NTMS_AIEventAnimalDefend)msg).NTS_AIEventAnimalDefend);
    }

    /// <summary>
    /// Server: animals attack (applied here already).
    /// </summary>
    public static void SendAIEventAnimalAttackServer(NTS_AIEventAnimalAttack nts)
    {
        NetworkMsgManager networkMsgManager = GetNetworkMsgManager();
        if (networkMsgManager == null)
        {
            return;
        }
        networkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_AIEventAnimalAttack { SequenzID = NTSequenzedControllerSend.CreateSequenzID(), NTS_AIEventAnimalAttack = nts });
    }

    public void OnNTMS_AIEventAnimalAttack(NTMS_AIEventAnimalAttack ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedControllerReceive.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_AIEventAnimalAttackAction);
    }

    private void OnNTMS_AIEventAnimalAttackAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        AIEventManager.NT_AIEventAnimalAttackClient(((NTMS_AIEventAnimalAttack)msg).NTS_AIEventAnimalAttack);
    }

    /// <summary>
    /// Server: an animal nest appeared (applied here already).
    /// </summary>
    public static void SendAIEventAnimalNestServer(NTS_AIEventAnimalNest nts)
    {
        NetworkMsgManager networkMsgManager = GetNetworkMsgManager();
        if (networkMsgManager == null)
        {
            return;
        }
        // A nest is announced in the same stream as the other animal events, so it keeps its place
        // among them on every player.
        networkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_AIEventAnimalNest { SequenzID = NTSequenzedControllerSend.CreateSequenzID(), NTS_AIEventAnimalNest = nts });
    }

    public void OnNTMS_AIEventAnimalNest(NTMS_AIEventAnimalNest ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedControllerReceive.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_AIEventAnimalNestAction);
    }

    private void OnNTMS_AIEventAnimalNestAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        AIEventManager.NT_AIEventAnimalNestClient(((NTMS_AIEventAnimalNest)msg).NTS_AIEventAnimalNest);
    }

    /// <summary>
    /// Server: an event ended (applied here already).
    /// </summary>
    public static void SendAIEventRemoveServer(NTS_AIEventRemove nts)
    {
        NetworkMsgManager networkMsgManager = GetNetworkMsgManager();
        if (networkMsgManager == null)
        {
            return;
        }
        // A removal is numbered after every earlier message about the event, so on every player it
        // runs only after they have all run.
        networkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_AIEventRemove { SequenzID = NTSequenzedControllerSend.CreateSequenzID(), NTS_AIEventRemove = nts });
    }

    public void OnNTMS_AIEventRemove(NTMS_AIEventRemove ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedControllerReceive.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_AIEventRemoveAction);
    }

    private void OnNTMS_AIEventRemoveAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        // Removal runs last for its event on this player because of the number order, not because
        // of when it arrived.
        AIEventManager.NT_AIEventRemoveClient(((NTMS_AIEventRemove)msg).NTS_AIEventRemove);
    }

    /// <summary>
    /// Server: trading changed the prices of a trader (applied here already).
    /// </summary>
    public static void SendAITradeInfluenceFromServer(NTS_AITradeInfluence nts)
    {
        NetworkMsgManager networkMsgManager = GetNetworkMsgManager();
        if (networkMsgManager == null)
        {
            return;
        }
        // Price changes are numbered after the trade answers the server already sent, so players
        // see the prices change after the trade that caused them.
        networkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_AITradeInfluence { SequenzID = NTSequenzedControllerSend.CreateSequenzID(), NTS_AITradeInfluence = nts });
    }

    public void OnNTMS_AITradeInfluence(NTMS_AITradeInfluence ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedControllerReceive.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_AITradeInfluenceAction);
    }

    private void OnNTMS_AITradeInfluenceAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        // Prices are kept by AITradeManager, so this payload goes there rather than to
        // AIEventManager.
        AITradeManager.NT_AITradeInfluenceClient(((NTMS_AITradeInfluence)msg).NTS_AITradeInfluence);
    }

    /// <summary>
    /// Server: the answer to a player's reply in a talk event (applied here already).
    /// </summary>
    public static void SendAIEventInteractionActionFromServer(NTS_AIEventInteractionAction nts)
    {
        NetworkMsgManager networkMsgManager = GetNetworkMsgManager();
        if (networkMsgManager == null)
        {
            return;
        }
        // The host's own player is skipped: its reply already ran on the server through the direct
        // path in SendAIEventInteractionActionFromClient.
        networkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_AIEventInteractionAction { SequenzID = NTSequenzedControllerSend.CreateSequenzID(), NTS_AIEventInteractionAction = nts });
    }

    public void OnNTMS_AIEventInteractionAction(NTMS_AIEventInteractionAction ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedControllerReceive.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_AIEventInteractionActionAction);
    }

    private void OnNTMS_AIEventInteractionActionAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        // Every player, including the one who replied, applies the server's answer here; the reply
        // itself changed nothing locally.
        AIEventManager.AIEventInteractionActionFromServerClient(((NTMS_AIEventInteractionAction)msg).NTS_AIEventInteractionAction);
    }

    /// <summary>
    /// Server: the answer to a player's trade with a trader (applied here already).
    /// </summary>
    public static void SendAIEventTradeActionFromServer(NTS_AIEventTradeActionFromServer nts)
    {
        NetworkMsgManager networkMsgManager = GetNetworkMsgManager();
        if (networkMsgManager == null)
        {
            return;
        }
        // A client that asked for the trade gets its result only from this message, in stream
        // order.
        networkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_AIEventTradeActionFromServer { SequenzID = NTSequenzedControllerSend.CreateSequenzID(), NTS_AIEventTradeActionFromServer = nts });
    }

    public void OnNTMS_AIEventTradeActionFromServer(NTMS_AIEventTradeActionFromServer ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedControllerReceive.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_AIEventTradeActionFromServerAction);
    }

    private void OnNTMS_AIEventTradeActionFromServerAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        // The result of a trade with a trader goes back to AITF, the class that handled the
        // request on the server.
        AITF.AIEventTradeActionFromServerClient(((NTMS_AIEventTradeActionFromServer)msg).NTS_AIEventTradeActionFromServer);
    }

    /// <summary>
    /// Server: the answer to a player's action in a trade between players (applied here already).
    /// </summary>
    public static void SendAIEventPlayerTradeActionFromServer(NTS_AIEventPlayerTradeActionFromServer nts)
    {
        NetworkMsgManager networkMsgManager = GetNetworkMsgManager();
        if (networkMsgManager == null)
        {
            return;
        }
        // Answers to actions in a trade between players reach both traders and everyone else in
        // stream order.
        networkMsgManager.SendMsgToAllClientsExceptMain(new NTMS_AIEventPlayerTradeActionFromServer { SequenzID = NTSequenzedControllerSend.CreateSequenzID(), NTS_AIEventPlayerTradeActionFromServer = nts });
    }

    public void OnNTMS_AIEventPlayerTradeActionFromServer(NTMS_AIEventPlayerTradeActionFromServer ntMsg, NTMsgInfo msgInfo)
    {
        NTSequenzedControllerReceive.Execute(ntMsg.SequenzID, ntMsg, msgInfo, OnNTMS_AIEventPlayerTradeActionFromServerAction);
    }

    private void OnNTMS_AIEventPlayerTradeActionFromServerAction(NTMessageBase msg, NTMsgInfo msgInfo)
    {
        NetworkMsgManager.PrintMsgLogClient(msgInfo);
        // Applies the server's answer in AITF; the acting player's own request changed nothing
        // locally before this.
        AITF.AIEventPlayerTradeActionFromServerClient(((NTMS_AIEventPlayerTradeActionFromServer)msg).NTS_AIEventPlayerTradeActionFromServer);
    }
    #endregion Server decisions

    /// <summary>
    /// Every static sender calls this lookup instead of reading an instance field.
    /// </summary>
    private static NetworkMsgManager GetNetworkMsgManager()
    {
        // Null while no NetworkMainManager exists; every caller then returns before sending, and
        // the server senders also return before drawing a number.
        return MainManager.NetworkMainManager == null ? null : MainManager.NetworkMainManager.NetworkMsgManager;
    }
}
