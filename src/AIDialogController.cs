/// <summary>
/// The dialog one npc holds with one player (AIPlayerIDTarget): which dialog (KeyDialog, see
/// AIDialogManager), how far the player got in it, and the interaction event its answers are sent
/// to (EventID, -1 while none). NpcInteractController keeps one per player.
/// </summary>
public class AIDialogController
{
    public Npc Npc;

    public string KeyDialog;

    public int AIPlayerIDTarget = -1;

    /// <summary>
    /// Event the dialog's actions go to; -1 while the npc has no interaction event.
    /// </summary>
    public int EventID = -1;

    /// <summary>
    /// Step of the dialog shown now; 0 is its start.
    /// </summary>
    public int CurrentIndex;

    public void Init(Npc npc, string keyDialog, int aiPlayerIDTarget)
    {
        this.Npc = npc;
        this.KeyDialog = keyDialog;
        this.AIPlayerIDTarget = aiPlayerIDTarget;
        this.EventID = -1;
        this.CurrentIndex = 0;
    }

    /// <summary>
    /// The player ID stays as saved, since NpcInteractController keys the dialog by it.
    /// </summary>
    public void Load(Npc npc, SaveAIDialogController save)
    {
        this.Npc = npc;
        this.AIPlayerIDTarget = save.AIPlayerIDTarget;
        this.KeyDialog = save.KeyDialog;
        this.EventID = save.EventID;
        this.CurrentIndex = save.CurrentIndex;
    }

    public SaveAIDialogController Save()
    {
        SaveAIDialogController save = new SaveAIDialogController();
        save.AIPlayerIDTarget = this.AIPlayerIDTarget;
        save.KeyDialog = this.KeyDialog;
        save.EventID = this.EventID;
        save.CurrentIndex = this.CurrentIndex;
        return save;
    }

    /// <summary>
    /// Back to the start of the dialog, e.g. when it is linked to a new event.
    /// </summary>
    public void Reset()
    {
        this.CurrentIndex = 0;
    }

    /// <summary>
    /// Once the linked event is gone the dialog is unlinked and starts over next time.
    /// </summary>
    public void Update()
    {
        if (this.EventID == -1)
        {
            return;
        }

        if (AIEventManager.GetAIEventByID(this.EventID) == null)
        {
            this.EventID = -1;
            Reset();
        }
    }
}
