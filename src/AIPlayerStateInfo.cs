using System.Collections.Generic;

/// <summary>
/// What one human player chose in the multiplayer control panel: for each player of the game
/// whether that player sees his pings (IsPing).
/// </summary>
public class AIPlayerStateInfo
{
    public class AIPlayerMPControlInfo
    {
        public AIPlayer AIPlayer;

        public bool IsPing = true;
    }

    public AIPlayer AIPlayer;

    public List<AIPlayerMPControlInfo> AIPlayerMPControlInfos = new List<AIPlayerMPControlInfo>();

    /// <summary>
    /// Null when the player is not in the list.
    /// </summary>
    public AIPlayerMPControlInfo GetMPControlInfo(int ownerID)
    {
        foreach (AIPlayerMPControlInfo info in AIPlayerMPControlInfos)
        {
            if (info.AIPlayer != null && info.AIPlayer.OwnerID == ownerID)
            {
                return info;
            }
        }

        return null;
    }
}
