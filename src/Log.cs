using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's log. Every line goes to a channel (INFO, ERROR, STEAM, ...); a channel can be switched
/// off, and errors go to the engine's error log, everything else to the normal log.
/// </summary>
public static class Log
{
    public const string DEFAULT = "DEFAULT";
    public const string INFO = "INFO";
    public const string INIT = "INIT";
    public const string LOAD = "LOAD";
    public const string WARN = "WARN";
    public const string ERROR = "ERROR";
    public const string ERR_LI = "ERR_LI";
    public const string STEAM = "STEAM";
    public const string PLCMD = "PLCMD";
    public const string ATTSTS = "ATTSTS";
    public const string NTERR = "NTERR";
    public const string NTWORK = "NTWORK";
    public const string NTINFO = "NTINFO";

    /// <summary>
    /// False switches all logging off.
    /// </summary>
    public static bool IS_ENABLED = true;

    private static readonly HashSet<string> channelsDisabled = new HashSet<string>();

    /// <summary>
    /// Switches a channel on or off.
    /// </summary>
    public static void SetChannelEnabled(string channel, bool isEnabled)
    {
        if (isEnabled)
        {
            channelsDisabled.Remove(channel);
        }
        else
        {
            channelsDisabled.Add(channel);
        }
    }

    public static bool IsChannelEnabled(string channel)
    {
        return IS_ENABLED && !channelsDisabled.Contains(channel);
    }

    /// <summary>
    /// Writes a line to the default channel.
    /// </summary>
    public static void Writeln(object msg)
    {
        Writeln(DEFAULT, msg);
    }

    /// <summary>
    /// Writes a line to a channel, prefixed with the channel name.
    /// </summary>
    public static void Writeln(string channel, object msg)
    {
        if (!IsChannelEnabled(channel))
        {
            return;
        }
        string line = "[" + channel + "] " + (msg == null ? "null" : msg.ToString());
        if (channel == ERROR || channel == ERR_LI || channel == NTERR)
        {
            Debug.LogError(line);
        }
        else if (channel == WARN)
        {
            Debug.LogWarning(line);
        }
        else
        {
            Debug.Log(line);
        }
    }
}
