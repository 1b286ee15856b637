using System;
using Steamworks;
using UnityEngine;

/// <summary>
/// Starts Steam for the game (MainManager calls InitSteamManager at start) and tells the Steam
/// side whether Steam is up (Initialized): without Steam there are no lobbies and no Steam players,
/// and the game runs as a single player game.
/// </summary>
public class SteamManager : MonoBehaviour
{
    /// <summary>
    /// Steam is signed in and usable.
    /// </summary>
    public static bool Initialized { get; private set; }

    /// <summary>
    /// Signs in to Steam once; a failure (no Steam client, no library) leaves Initialized false.
    /// </summary>
    public static void InitSteamManager()
    {
        if (Initialized)
        {
            return;
        }
        try
        {
            Initialized = SteamAPI.Init();
        }
        catch (DllNotFoundException e)
        {
            Initialized = false;
            Log.Writeln(Log.STEAM, "Steam library not found: " + e.Message);
            return;
        }
        Log.Writeln(Log.STEAM, Initialized ? "Steam initialized" : "Steam not running: SteamAPI.Init failed");
    }
}
