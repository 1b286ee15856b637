using System;

/// <summary>
/// General values of a save: the game time and the time played, which NetworkMainLoadManager
/// hands to NTTimeManager on load.
/// </summary>
[Serializable]
public class SaveGeneralProperties
{
	public long NTTimeGame;
	public long NTTimePlayed;
}
