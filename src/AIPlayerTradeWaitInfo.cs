/// <summary>
/// Pairs an AI player id with a trade cooldown timer of 10f.
/// </summary>
public class AIPlayerTradeWaitInfo
{
    public int AIPlayerID;
    public SyncTimerCoolDown SyncTimerCD = new SyncTimerCoolDown(10f);
}
