using System.Collections;
using Steamworks;

/// <summary>
/// Runs the Steam side of the game once Steam is up (SteamManager): sets up the Steam users and
/// the lobby and P2P handling at start, and each frame lets Steam deliver its callbacks, updates
/// the users (names, avatars) and moves the P2P packets.
/// </summary>
public static class STMainManager
{
    public static bool IsInit { get; private set; }

    /// <summary>
    /// Started as a loading step; without Steam there is nothing to set up.
    /// </summary>
    public static IEnumerator Init()
    {
        IsInit = false;
        if (!SteamManager.Initialized)
        {
            Log.Writeln(Log.STEAM, "Steam not initialized: no lobbies and no steam players");
            yield break;
        }
        STUserManager.Init();
        yield return null;
        STNetworkManager.Init();
        IsInit = true;
        Log.Writeln(Log.STEAM, "Steam ready: " + STUserManager.STUserMain.Name);
    }

    public static void UpdateSTMainManager()
    {
        if (!IsInit || !SteamManager.Initialized)
        {
            return;
        }
        SteamAPI.RunCallbacks();
        STUserManager.UpdateSTUserManager();
        STNetworkManager.UpdateSTNetworkController();
    }
}
