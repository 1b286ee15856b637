using System.Collections.Generic;

/// <summary>
/// The multiplayer control settings of the human players: whom each player's pings (banners,
/// attack and defend markers) are shown to, and the cooldown until the next ping may be set.
/// Each player's info lists every player of the game and is made when first asked for.
/// </summary>
public static class AIPlayerStateManager
{
    /// <summary>
    /// Seconds between two pings of the local player.
    /// </summary>
    public const float MPCONTROL_COOLDOWN = 3f;

    /// <summary>
    /// Runs down to the next ping; full means a ping may be set. Whoever sets a ping resets it.
    /// </summary>
    public static SyncTimerCoolDown SyncTimerCDNextMPControl = new SyncTimerCoolDown(MPCONTROL_COOLDOWN);

    private static Dictionary<int, AIPlayerStateInfo> aiPlayerStateInfos = new Dictionary<int, AIPlayerStateInfo>();

    /// <summary>
    /// Null for owners that are no human player of the game. A new info shows the pings to every
    /// other player.
    /// </summary>
    public static AIPlayerStateInfo GetAIPlayerStateInfo(int ownerID)
    {
        AIPlayerStateInfo info;
        if (aiPlayerStateInfos.TryGetValue(ownerID, out info))
        {
            return info;
        }

        AIPlayer aiPlayer = AIPlayerManager.GetAIPlayer(ownerID);
        if (aiPlayer == null || !aiPlayer.IsPlayer)
        {
            return null;
        }

        info = new AIPlayerStateInfo { AIPlayer = aiPlayer };
        foreach (int playerOwnerID in AIPlayerManager.PlayerOwnerIDs)
        {
            AIPlayer other = AIPlayerManager.GetAIPlayer(playerOwnerID);
            if (other != null)
            {
                info.AIPlayerMPControlInfos.Add(new AIPlayerStateInfo.AIPlayerMPControlInfo { AIPlayer = other, IsPing = true });
            }
        }

        aiPlayerStateInfos.Add(ownerID, info);
        return info;
    }

    /// <summary>
    /// Whether the local player's pings are shown to the given player.
    /// </summary>
    public static bool GetAIPlayerStateMPControlPingAt(int ownerID)
    {
        AIPlayerStateInfo info = GetAIPlayerStateInfo(NTSettings.MAIN_OWNER_ID);
        if (info == null)
        {
            return false;
        }

        AIPlayerStateInfo.AIPlayerMPControlInfo controlInfo = info.GetMPControlInfo(ownerID);
        return controlInfo != null && controlInfo.IsPing;
    }

    /// <summary>
    /// Switches on the local client whether the local player's pings are shown to the given player.
    /// </summary>
    public static void NTSetAIPlayerStateMPControlClient(int ownerID)
    {
        AIPlayerStateInfo info = GetAIPlayerStateInfo(NTSettings.MAIN_OWNER_ID);
        if (info == null)
        {
            return;
        }

        AIPlayerStateInfo.AIPlayerMPControlInfo controlInfo = info.GetMPControlInfo(ownerID);
        if (controlInfo != null)
        {
            controlInfo.IsPing = !controlInfo.IsPing;
        }
    }

    /// <summary>
    /// Forgets the settings of the game left; called with AIPlayerManager.DestroyAll.
    /// </summary>
    public static void DestroyAll()
    {
        aiPlayerStateInfos.Clear();
        SyncTimerCDNextMPControl = new SyncTimerCoolDown(MPCONTROL_COOLDOWN);
    }
}
