/// <summary>
/// Log lines about game state that can differ between the machines of a network game (a job search
/// failing on the server, for example). They go to the game's log on the WARN channel, marked with
/// the role of this machine, so the logs of host and clients can be told apart.
/// </summary>
public static class NTGameDebug
{
    public static void LogWarning(object message)
    {
        Log.Writeln(Log.WARN, "[" + (NTSettings.IsServer() ? "server" : "client") + "] " + message);
    }
}
