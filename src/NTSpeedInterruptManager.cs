using System.Collections.Generic;

/// <summary>
/// Holds the game on the server while the world waits for a player: as long as a player connected
/// to the host has not started the game yet (still syncing, loading or initialising the world) or
/// the network is blocked by a lost connection, game time stands still (PAUSED) for everybody.
/// When nobody is waited for any more, the speed the game ran at before goes on. Every change of
/// speed goes to the other players.
/// </summary>
public static class NTSpeedInterruptManager
{
    /// <summary>
    /// Game time is held for a waiting player right now.
    /// </summary>
    public static bool IsInterrupted { get; private set; }

    /// <summary>
    /// The speed the game ran at when it was held.
    /// </summary>
    private static NTTimeManager.SPEEDMODE speedModeBeforeInterrupt = NTTimeManager.SPEEDMODE.PLAY;

    /// <summary>
    /// Server, every frame in a world: holds or releases game time.
    /// </summary>
    public static void UpdateNTSpeedInterrupManagerServer()
    {
        bool isWaiting = NTSettings.IS_SCENE_LOADED && (NTSettings.IS_NETWORK_BLOCKED_BY_DISCONNECT || IsAnyPlayerNotInGame());
        if (isWaiting && !IsInterrupted)
        {
            IsInterrupted = true;
            speedModeBeforeInterrupt = NTTimeManager.CurrentSpeedMode;
            SetSpeedMode(NTTimeManager.SPEEDMODE.PAUSED);
            Log.Writeln(Log.NTWORK, "Game held: waiting for a player");
        }
        else if (!isWaiting && IsInterrupted)
        {
            IsInterrupted = false;
            // A speed the player chose while the game was held stays.
            if (NTTimeManager.CurrentSpeedMode == NTTimeManager.SPEEDMODE.PAUSED)
            {
                SetSpeedMode(speedModeBeforeInterrupt);
            }
            Log.Writeln(Log.NTWORK, "Game goes on: all players are in the world");
        }
    }

    /// <summary>
    /// Leaving the world: nothing is held any more.
    /// </summary>
    public static void DestroyAll()
    {
        IsInterrupted = false;
        speedModeBeforeInterrupt = NTTimeManager.SPEEDMODE.PLAY;
    }

    /// <summary>
    /// A player other than the host's own is connected but has not started the created or loaded
    /// world yet.
    /// </summary>
    private static bool IsAnyPlayerNotInGame()
    {
        if (MainManager.NetworkMainManager == null || MainManager.NetworkMainManager.NetworkMainServer == null)
        {
            return false;
        }
        NTClientPool ntClientPool = MainManager.NetworkMainManager.NetworkMainServer.NTClientPool;
        foreach (KeyValuePair<int, NTClient> pair in ntClientPool.NTClients)
        {
            NTClient ntClient = pair.Value;
            if (ntClient == ntClientPool.MainNTClient)
            {
                continue;
            }
            if (ntClient.ClientWorldCreateState != NetworkMainLoadManager.CLIENT_CREATE_STATE.START_GAME_DONE
                && ntClient.ClientWorldLoadState != NetworkMainLoadManager.CLIENT_LOAD_STATE.START_GAME_DONE)
            {
                return true;
            }
        }
        return false;
    }

    private static void SetSpeedMode(NTTimeManager.SPEEDMODE speedMode)
    {
        NTTimeManager.CurrentSpeedMode = speedMode;
        NetworkSettingsManager.SendSetSpeedModeServer(new NTS_SetSpeedMode { SpeedMode = speedMode });
    }
}
