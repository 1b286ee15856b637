/*
 * Holds a timestamp and a difficulty level stored as an int.
 */
using System;

public struct NTS_AISettingsChangeDifficulty
{
	public Int64 TimeStamp;

	public int Difficulty; // AISettings.DIFFICULTY
}
