using System;
using System.Collections.Generic;

/// <summary>
/// Keeps one stream of messages in order. The sender numbers each message with CreateSequenzID;
/// the receiver hands every message with its number to Execute, which runs the handler at once
/// when it is the next number expected, and otherwise holds it back until the ones before it have
/// arrived and run. A number already handled (a repeat) is dropped.
/// </summary>
public class NTSequenzedControllerNormal
{
    private struct WaitingMsg
    {
        public NTMessageBase Msg;
        public NTMsgInfo MsgInfo;
        public Action<NTMessageBase, NTMsgInfo> Action;
    }

    /// <summary>
    /// Next number this side hands out when sending.
    /// </summary>
    private int sequenzIDSend;

    /// <summary>
    /// Next number this side expects to run when receiving.
    /// </summary>
    private int sequenzIDExecute;

    private readonly Dictionary<int, WaitingMsg> waitingMsgs = new Dictionary<int, WaitingMsg>();

    /// <summary>
    /// The number for the next message sent on this stream.
    /// </summary>
    public int CreateSequenzID()
    {
        return sequenzIDSend++;
    }

    /// <summary>
    /// Runs action for msg in sequence order: now, if sequenzID is the one expected (then also
    /// every held message that follows without a gap), later if earlier ones are missing.
    /// </summary>
    public void Execute(int sequenzID, NTMessageBase msg, NTMsgInfo msgInfo, Action<NTMessageBase, NTMsgInfo> action)
    {
        if (sequenzID < sequenzIDExecute || waitingMsgs.ContainsKey(sequenzID))
        {
            Log.Writeln(Log.NTERR, "NTSequenzedController: message " + sequenzID + " (" + (msg == null ? "null" : msg.GetType().Name) + ") already received, expected " + sequenzIDExecute);
            return;
        }

        if (sequenzID > sequenzIDExecute)
        {
            waitingMsgs.Add(sequenzID, new WaitingMsg { Msg = msg, MsgInfo = msgInfo, Action = action });
            return;
        }

        sequenzIDExecute++;
        action(msg, msgInfo);

        WaitingMsg waiting;
        while (waitingMsgs.TryGetValue(sequenzIDExecute, out waiting))
        {
            waitingMsgs.Remove(sequenzIDExecute);
            sequenzIDExecute++;
            waiting.Action(waiting.Msg, waiting.MsgInfo);
        }
    }

    /// <summary>
    /// Number of messages held back, waiting for an earlier one.
    /// </summary>
    public int GetWaitingCount()
    {
        return waitingMsgs.Count;
    }

    /// <summary>
    /// Starts the stream over on both the sending and the receiving side.
    /// </summary>
    public void ResetToNull()
    {
        sequenzIDSend = 0;
        sequenzIDExecute = 0;
        waitingMsgs.Clear();
    }
}
