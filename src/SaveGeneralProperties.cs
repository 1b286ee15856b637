using System;

/// <summary>
/// General values of a save: the game time and the time played, which NetworkMainLoadManager
/// hands to NTTimeManager on load, and the world settings chosen when the world was made (tech
/// speed and explorer mode), which LoadFunctions sets again after everything is loaded.
/// </summary>
[Serializable]
public class SaveGeneralProperties
{
	public long NTTimeGame;
	public long NTTimePlayed;
	/// <summary>
	/// Settings.TECHSPEED_MODE and Settings.EXPLORER_MODE as their enum numbers (-1: not in the file,
	/// the menu's setting stays).
	/// </summary>
	public int TechSpeedMode = -1;
	public int ExplorerMode = -1;
}
