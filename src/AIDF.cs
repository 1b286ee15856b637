/// <summary>
/// AI dialog functions.
/// </summary>
public static class AIDF
{
    /// <summary>
    /// The player a trader talks to when the npc comes to him: the npc's own player when the trader
    /// holds a dialog for that player, -1 when he holds none (so the npc cannot trade with him).
    /// </summary>
    public static int GetRightDialogInteractionID(Npc npc, Npc npcTrader)
    {
        if (npc == null || npcTrader == null)
        {
            return -1;
        }

        AIDialogController aiDialogController = npcTrader.NpcInteractController.GetAIDialogController(npc.NTIdentity.OwnerID, true);
        return aiDialogController == null ? -1 : aiDialogController.AIPlayerIDTarget;
    }
}
