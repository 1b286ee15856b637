/// <summary>
/// A trade offer between two players (AIPlayerMPTradeInfo AIPlayerTradeID of AITF). Each of the two
/// players has his own event: the offering player sees his offer (OFFER, or SEND once he only can
/// take it back), the other one the offer he got (RECEIVE) or the counter offer (COUNTEROFFER).
/// Pressing it opens the trade panel on that offer. It lasts while the offer exists.
/// </summary>
public class AIEventPlayerTrade : AIEvent
{
    public enum TYPE
    {
        OFFER,
        SEND,
        RECEIVE,
        COUNTEROFFER
    }

    public TYPE Type;

    public int AIPlayerTradeID = -1;

    public int AIPlayerIDOffer = -1;

    public int AIPlayerIDReceive = -1;

    public AIEventPlayerTrade()
    {

    }

    public void AfterInit(TYPE type, int aiPlayerTradeID, int aiPlayerIDOffer, int aiPlayerIDReceive)
    {
        this.Type = type;
        this.AIPlayerTradeID = aiPlayerTradeID;
        this.AIPlayerIDOffer = aiPlayerIDOffer;
        this.AIPlayerIDReceive = aiPlayerIDReceive;
    }

    /// <summary>
    /// The offer is answered in the trade panel, so no command goes to the server.
    /// </summary>
    public override bool CheckOwnerTypeActionClientDirect(byte type)
    {
        OpenTradePanel();
        return false;
    }

    public override void OnNotOpenOnClickAction()
    {
        OpenTradePanel();
    }

    private void OpenTradePanel()
    {
        if (AITF.GetAIPlayerMPTradeInfoByID(this.AIPlayerTradeID) == null)
        {
            return;
        }

        MainManager.UIManager.UITradeMainPanelScript.OpenFromAIEvent(this);
    }

    /// <summary>
    /// Ends once the offer is gone (accepted, taken back or replaced).
    /// </summary>
    public override REMOVE_REASON UpdateAIEventAndCheckDestroy()
    {
        if (AITF.GetAIPlayerMPTradeInfoByID(this.AIPlayerTradeID) == null)
        {
            return REMOVE_REASON.ENDED;
        }

        return REMOVE_REASON.NULL;
    }

    public override bool IsUISlotRemovedStart()
    {
        return this.IsRemovedLocal || !IsAffectedByMainPlayer();
    }

    public override bool IsGoToLocationVisible()
    {
        return false;
    }

    /// <summary>
    /// An offer has no place to go to.
    /// </summary>
    public override bool TryGoToLocation(int ownerID)
    {
        return false;
    }
}
