using System;

/// <summary>
/// For a stream of updates where only the newest counts (the new game map and start positions
/// while players change them in the menu). The sender numbers each update with
/// CreateLastUpdateID; the receiver hands them to Execute, which keeps only the newest one not
/// yet applied, and TryExecute (once a frame) applies it. Older updates arriving late are dropped.
/// </summary>
public class NTLastUpdateController
{
    private int lastUpdateIDSend;
    private int lastUpdateIDExecuted = -1;

    private bool isPending;
    private int pendingID;
    private NTMessageBase pendingMsg;
    private NTMsgInfo pendingMsgInfo;
    private Action<NTMessageBase, NTMsgInfo> pendingAction;

    /// <summary>
    /// The number of the next update sent.
    /// </summary>
    public int CreateLastUpdateID()
    {
        return lastUpdateIDSend++;
    }

    /// <summary>
    /// Keeps the update to apply on the next TryExecute, unless a newer one is already applied or
    /// waiting.
    /// </summary>
    public void Execute(int lastUpdateID, NTMessageBase msg, NTMsgInfo msgInfo, Action<NTMessageBase, NTMsgInfo> action)
    {
        if (lastUpdateID <= lastUpdateIDExecuted || (isPending && lastUpdateID <= pendingID))
        {
            return;
        }
        isPending = true;
        pendingID = lastUpdateID;
        pendingMsg = msg;
        pendingMsgInfo = msgInfo;
        pendingAction = action;
    }

    /// <summary>
    /// Applies the newest update received since the last call, if any.
    /// </summary>
    public void TryExecute()
    {
        if (!isPending)
        {
            return;
        }
        isPending = false;
        lastUpdateIDExecuted = pendingID;
        Action<NTMessageBase, NTMsgInfo> action = pendingAction;
        NTMessageBase msg = pendingMsg;
        pendingMsg = null;
        pendingAction = null;
        action(msg, pendingMsgInfo);
    }

    public void ResetToNull()
    {
        lastUpdateIDSend = 0;
        lastUpdateIDExecuted = -1;
        isPending = false;
        pendingMsg = null;
        pendingAction = null;
    }
}
