/// <summary>
/// Switches for testing the game. In a normal game (Settings.IS_GAMEMODE) they are all off except
/// IS_TRIGGER_AIEVENT; Settings.SetGameMode turns the build and world shortcuts on outside the game
/// mode, and console commands (MainCommandManager) toggle the others.
/// </summary>
public static class DebugSettings
{
    /// <summary>
    /// Buildings are finished at once and switches change at once on the server.
    /// </summary>
    public static bool IS_INSTANT_BUILD = false;

    /// <summary>
    /// The time of day stands still.
    /// </summary>
    public static bool IS_DAYNIGHTCYCLE_DISABLED = false;

    /// <summary>
    /// Every item of the science system is available without research.
    /// </summary>
    public static bool IS_ENABLE_ALL_SCIENCESYSTEM_ITEMS = false;

    /// <summary>
    /// Felled trees do not grow again.
    /// </summary>
    public static bool IS_TREE_RESPAWN_DISABLED = false;

    /// <summary>
    /// Own colonists may be attacked like enemies.
    /// </summary>
    public static bool IS_ALLOWED_ATTACK_OWN_COLONISTS = false;

    /// <summary>
    /// Scheduled AI events run; off blocks them.
    /// </summary>
    public static bool IS_TRIGGER_AIEVENT = true;

    /// <summary>
    /// Builds under another owner id than the own.
    /// </summary>
    public static bool IS_FAKE_OWNER_ID_BUILD = false;

    /// <summary>
    /// Shows the cursor info panel.
    /// </summary>
    public static bool IS_SHOW_CURSORINFO = false;

    /// <summary>
    /// Set once the science points were divided by the console command (only once a session).
    /// </summary>
    public static bool IS_SCIENCE_DIVIDER = false;

    /// <summary>
    /// Marks where sounds are played.
    /// </summary>
    public static bool IS_DEBUG_SOUND = false;
}
