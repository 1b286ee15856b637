using System.Collections.Generic;

/// <summary>
/// A player's npc (NpcInteractor) talking to or trading with an AI npc (NpcTarget). It opens the
/// interaction panel instead of the info panel and lasts while both npcs are there; the
/// interaction job removes it when the talk ends.
/// </summary>
public class AIEventInteraction : AIEvent
{
    /// <summary>
    /// Commands of the interaction (AIEventInteraction.INTERACTIONTYPE_ID in the network structs):
    /// NULL closes the view, TRADE sends the trade that was set up, CLOSE ends the interaction.
    /// </summary>
    public static class TYPE
    {
        public const byte NULL = 0;
        public const byte TRADE = 1;
        public const byte CLOSE = 2;
    }

    public Npc NpcInteractor;

    public Npc NpcTarget;

    public AIEventInteraction()
    {

    }

    /// <summary>
    /// The target's dialogs are pointed at this event so their answers reach it.
    /// </summary>
    public void AfterInit(Npc npcInteractor, Npc npcTarget)
    {
        this.NpcInteractor = npcInteractor;
        this.NpcTarget = npcTarget;

        if (npcTarget != null)
        {
            npcTarget.NpcInteractController.LinkAIEventInteraction(this);
        }
    }

    /// <summary>
    /// The answers the target's dialog offers this player at its start: the options of the event
    /// panel, each of the type of its place.
    /// </summary>
    public List<ItemAIEventAnswerOption> GetDialogAnswerOptions()
    {
        List<ItemAIEventAnswerOption> options = new List<ItemAIEventAnswerOption>();
        AIDialogContainer container = AIDialogManager.GetAIDialogContainer(GetAIDialogController().KeyDialog);
        foreach (string key in container.AIDialogFieldStart.AIDialogAnswers)
        {
            options.Add(new ItemAIEventAnswerOption { Title = LanguageManager.GetEntry(container.AIDialogAnswers[key].AIDialogText.KeysText[0]), Type = (byte)options.Count });
        }
        return options;
    }

    /// <summary>
    /// The player chose an answer in the event panel: its actions go through the target's dialog
    /// to the host, and the talk ends.
    /// </summary>
    public void DialogAnswerClient(byte index)
    {
        AIDialogController aiDialogController = GetAIDialogController();
        AIDialogContainer container = AIDialogManager.GetAIDialogContainer(aiDialogController.KeyDialog);
        foreach (string key in container.AIDialogAnswers[container.AIDialogFieldStart.AIDialogAnswers[index]].AIDialogActions)
        {
            AIDialogAction action = container.AIDialogActions[key];
            NpcTarget.NpcInteractController.DialogActionOnClient(aiDialogController, action.ActionType, action.ActionValue, TYPE.CLOSE);
        }
    }

    private AIDialogController GetAIDialogController()
    {
        return NpcTarget.NpcInteractController.GetAIDialogController(NTSettings.MAIN_OWNER_ID, false);
    }

    public override bool CheckOwnerTypeActionClientDirect(byte type)
    {
        if (IsWFSV())
        {
            return false;
        }

        if (type == TYPE.NULL)
        {
            Close();

            return false;
        }

        if (type == TYPE.CLOSE)
        {
            Remove();
        }

        MarkWFSV();
        return true;
    }

    /// <summary>
    /// A talk with a trader at a market table opens the trade panel instead of the event panel.
    /// </summary>
    public override void OnNotOpenOnClickAction()
    {
        MainManager.UIManager.UITradeMainPanelScript.ReInitTrader(this);
    }

    public override void MakeOwnerTypeActionServer(int ownerID, byte type)
    {
        if (UpdateAIEventAndCheckDestroy() != REMOVE_REASON.NULL)
        {
            return;
        }

        base.MakeOwnerTypeActionServer(ownerID, type);
    }

    /// <summary>
    /// Ends when either npc is gone or dead, when a player accepted the trade, or when every
    /// player closed it.
    /// </summary>
    public override REMOVE_REASON UpdateAIEventAndCheckDestroy()
    {
        if (NpcInteractor == null || NpcTarget == null || NpcInteractor.NpcStatusController.IsDead() || NpcTarget.NpcStatusController.IsDead())
        {
            return REMOVE_REASON.ENDED;
        }

        foreach (int ownerID in GetOwnerIDs())
        {
            if (GetOwnerState(ownerID) == TYPE.TRADE)
            {
                return REMOVE_REASON.TRADE_ACCEPT_WA;
            }
        }

        if (AllClientsSameState(TYPE.CLOSE))
        {
            return REMOVE_REASON.FINISHED;
        }

        return REMOVE_REASON.NULL;
    }

    /// <summary>
    /// The host ends the visitor's talk with its event (e.g. the trade panel was closed). A talk
    /// whose job ends first (the visitor's group sends it away) removes the event from the job's
    /// own FinishJob, when the interactor no longer interacts: its job is not finished twice.
    /// </summary>
    public override void DestroyBoth(long timeStamp)
    {
        base.DestroyBoth(timeStamp);
        CreatureJobInteract job = NpcInteractor == null ? null : NpcInteractor.NpcJobController.CurrentJob as CreatureJobInteract;
        if (NTSettings.IsServer() && job != null && job.EventID == EventID && NpcInteractor.NpcInteractController.IsInteracting)
        {
            NpcJobManager.FinishJobServer(NpcInteractor, JobBase.JOB_FINISHREASON_FINISHED);
        }
    }

    public override string TimeLeft()
    {
        return "-";
    }

    public override string GetName()
    {
        if (NpcTarget == null)
        {
            return base.GetName();
        }

        return base.GetName() + " - " + NpcTarget.CreatureControlInfo.GetFullName();
    }

    public override bool IsGoToLocationVisible()
    {
        return NpcTarget != null;
    }

    public override bool TryGoToLocation(int ownerID)
    {
        if (NpcTarget == null)
        {
            return base.TryGoToLocation(ownerID);
        }

        return LogInfo.TryGoToTargetPositionFromObject(NpcTarget);
    }
}
