using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One message of the in-game log. AddMsg and AddMsgLinkedPosition keep it in the log of this game
/// and show it on screen through UIIngameInfoMsgMenuPanelScript; a linked message remembers the
/// object it is about, so the view can be taken there. DestroyAll empties the log when the world
/// goes.
/// </summary>
public class LogInfo
{
    /// <summary>
    /// More entries than this push the oldest out of the log.
    /// </summary>
    public const int MAX_LOG_INFOS = 100;

    public static readonly List<LogInfo> LogInfos = new List<LogInfo>();

    public string Msg;
    /// <summary>
    /// What the message is about (a creature, a build component, a block, a position), or null.
    /// </summary>
    public object LinkedObject;
    public long TimeStamp;

    /// <summary>
    /// The stacked message about rotting food: one entry whose text is replaced on each change, so
    /// the screen shows a single refreshed line instead of a new line every time.
    /// </summary>
    public class LIRotten : LogInfo
    {
    }

    public static LogInfo AddMsg(string msg)
    {
        return Add(new LogInfo(), msg, null);
    }

    public static LogInfo AddMsgLinkedPosition(string msg, object linkedObject)
    {
        return Add(new LogInfo(), msg, linkedObject);
    }

    private static LogInfo Add(LogInfo logInfo, string msg, object linkedObject)
    {
        logInfo.Msg = msg;
        logInfo.LinkedObject = linkedObject;
        logInfo.TimeStamp = NTTimeManager.NTTimeGame;
        LogInfos.Add(logInfo);
        if (LogInfos.Count > MAX_LOG_INFOS)
        {
            LogInfos.RemoveRange(0, LogInfos.Count - MAX_LOG_INFOS);
        }
        Log.Writeln(Log.INFO, "LogInfo: " + msg);
        if (MainManager.UIManager != null && MainManager.UIManager.UIIngameInfoMsgMenuPanelScript != null)
        {
            MainManager.UIManager.UIIngameInfoMsgMenuPanelScript.AddTextMsgStacked(logInfo);
        }
        return logInfo;
    }

    /// <summary>
    /// Takes the main player's view to the object: a position, a block, or anything placed in the
    /// world (a creature, a build component, an item container). False when there is no player or
    /// no position can be found for the object.
    /// </summary>
    public static bool TryGoToTargetPositionFromObject(object target)
    {
        if (MainManager.MainPlayer == null || target == null)
        {
            return false;
        }
        Vector3 position;
        if (target is Vector3 vector)
        {
            position = vector;
        }
        else if (target is TerrainBlock terrainBlock)
        {
            position = TF.GetTerrainBlockGlobalTopMiddlePosition(terrainBlock);
        }
        else if (target is Component component)
        {
            // A destroyed engine object compares equal to null.
            if (component == null)
            {
                return false;
            }
            position = component.transform.position;
        }
        else
        {
            return false;
        }
        MainManager.MainPlayer.PlayerMoveController.JumpToPosition(position);
        return true;
    }

    public static void DestroyAll()
    {
        LogInfos.Clear();
    }
}
