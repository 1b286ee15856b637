using System;
using UnityEngine;

/// <summary>
/// The game clock. NTTimeGame counts game milliseconds: one in-game day is 1440000 ms, so one real
/// second at normal speed is one in-game minute. It only runs while a world is loaded and the speed
/// mode lets it; every timer and time stamp of the game reads it. Beside it run the play time
/// counters and the autosave trigger.
/// </summary>
public static class NTTimeManager
{
	public enum SPEEDMODE
	{
		STOP,
		PLAY,
		FAST,
		PAUSED,
	}

	private const long TIME_DAY = 1440000L;
	private const long TIME_HOUR = 60000L;

	/// <summary>
	/// Creatures age one year per in-game day.
	/// </summary>
	private const float DAYS_PER_YEAR = 1f;

	/// <summary>
	/// Game time in ms since the world began.
	/// </summary>
	public static long NTTimeGame;

	/// <summary>
	/// Real ms played in this session, running at any speed mode while a world is loaded.
	/// </summary>
	public static long NTTimeAlways;

	/// <summary>
	/// Play time carried over from the loaded save.
	/// </summary>
	public static long NTTimeSavePlayed;

	/// <summary>
	/// Game time that passed this frame, in seconds and in ms.
	/// </summary>
	public static float DELTA;
	public static long DELTAL;

	public static SPEEDMODE CurrentSpeedMode = SPEEDMODE.PLAY;

	public static bool IS_AUTOSAVE_TODO = false;
	public static bool IS_AUTOSAVE_DONE = false;

	private static float deltaGameRestMs;
	private static float deltaAlwaysRestMs;
	private static long nextAutoSaveTime = long.MaxValue;

	/// <summary>
	/// How fast game time runs against real time: 0 while stopped or paused, 1 at normal speed,
	/// Settings.SPEED_MODIFIER_FF in fast mode.
	/// </summary>
	public static float SPEED_MODIFIER
	{
		get
		{
			switch (CurrentSpeedMode)
			{
				case SPEEDMODE.PLAY:
					return 1f;
				case SPEEDMODE.FAST:
					return Settings.SPEED_MODIFIER_FF;
				default:
					return 0f;
			}
		}
	}

	/// <summary>
	/// In-game day and clock time, e.g. "Day 3 14:05".
	/// </summary>
	public static string TimeAndDateString
	{
		get
		{
			long day = NTTimeGame / TIME_DAY + 1;
			long minuteOfDay = (NTTimeGame % TIME_DAY) / 1000L;
			return LanguageManager.GetEntry("ui_time_title_day") + " " + day + " " + (minuteOfDay / 60L).ToString("00") + ":" + (minuteOfDay % 60L).ToString("00");
		}
	}

	#region Calls_Init_Update
	public static void Init()
	{
		CurrentSpeedMode = SPEEDMODE.PLAY;
		ReInitNTTimeManager(0L, 0L);
	}

	/// <summary>
	/// Sets the clock for a new or loaded world: the game time to go on from and the play time the
	/// save already had.
	/// </summary>
	public static void ReInitNTTimeManager(long ntTimeGame, long ntTimePlayed)
	{
		NTTimeGame = ntTimeGame;
		NTTimeSavePlayed = ntTimePlayed;
		NTTimeAlways = 0L;
		DELTA = 0f;
		DELTAL = 0L;
		deltaGameRestMs = 0f;
		deltaAlwaysRestMs = 0f;
		IS_AUTOSAVE_TODO = false;
		ResetAutoSaveFromSettings();
	}

	/// <summary>
	/// The time sync step of creating or loading a world (after the server told the players to
	/// sync): the server starts the session's play time from zero and sends it to every player, the
	/// host's own included. A player takes it (NTSyncAlwaysTimesClient) and answers that it finished
	/// the step, which the server waits for.
	/// </summary>
	public static void NTSyncAlwaysTimesServerStart()
	{
		NTTimeAlways = 0L;
		deltaAlwaysRestMs = 0f;
		MainManager.NetworkMainManager.NetworkMsgManager.SendMsgToAllClients(new NTMS_SyncAlwaysTimes
		{
			NTTimeAlways = NTTimeAlways
		});
	}

	/// <summary>
	/// A player takes the session's play time the server sent.
	/// </summary>
	public static void NTSyncAlwaysTimesClient(long ntTimeAlways)
	{
		NTTimeAlways = ntTimeAlways;
		deltaAlwaysRestMs = 0f;
	}

	/// <summary>
	/// Advances the clocks by this frame. Whole ms go into the counters and the rest is carried to the
	/// next frame, so nothing is lost to rounding.
	/// </summary>
	public static void UpdateNTTimeManager()
	{
		if (!NTSettings.IS_SCENE_LOADED)
		{
			DELTA = 0f;
			DELTAL = 0L;
			return;
		}

		float frameMs = Time.deltaTime * 1000f;

		deltaAlwaysRestMs += frameMs;
		long alwaysMs = (long)deltaAlwaysRestMs;
		deltaAlwaysRestMs -= alwaysMs;
		NTTimeAlways += alwaysMs;

		deltaGameRestMs += frameMs * SPEED_MODIFIER;
		DELTAL = (long)deltaGameRestMs;
		deltaGameRestMs -= DELTAL;
		DELTA = DELTAL / 1000f;
		NTTimeGame += DELTAL;

		UpdateAutoSave();
	}
	#endregion Calls_Init_Update

	#region Calls_AutoSave
	/// <summary>
	/// Plans the next autosave from the interval chosen in the settings, counted in game hours from
	/// now; OFF plans none.
	/// </summary>
	public static void ResetAutoSaveFromSettings()
	{
		long interval = GetAutoSaveInterval();
		nextAutoSaveTime = interval > 0L ? NTTimeGame + interval : long.MaxValue;
	}

	/// <summary>
	/// Only the server saves; once the planned time is reached the save is marked as due and the next
	/// one planned.
	/// </summary>
	private static void UpdateAutoSave()
	{
		if (!NTSettings.IsServer() || NTTimeGame < nextAutoSaveTime)
		{
			return;
		}
		IS_AUTOSAVE_TODO = true;
		IS_AUTOSAVE_DONE = false;
		ResetAutoSaveFromSettings();
	}

	private static long GetAutoSaveInterval()
	{
		switch (Settings.AUTOSAVE_MODE)
		{
			case Settings.AUTOSAVEMODE.HOURS_24:
				return 24L * TIME_HOUR;
			case Settings.AUTOSAVEMODE.HOURS_12:
				return 12L * TIME_HOUR;
			case Settings.AUTOSAVEMODE.HOURS_6:
				return 6L * TIME_HOUR;
			default:
				return 0L;
		}
	}
	#endregion Calls_AutoSave

	#region Calls_Get
	/// <summary>
	/// Real ms played in this world over all sessions.
	/// </summary>
	public static long GetFullPlayTime()
	{
		return NTTimeSavePlayed + NTTimeAlways;
	}

	/// <summary>
	/// Real ms played since this session began.
	/// </summary>
	public static long GetCurrentPlayTime()
	{
		return NTTimeAlways;
	}

	/// <summary>
	/// In-game hour of a time stamp, 0 to 23.
	/// </summary>
	public static int GetHourAtTimeStamp(long timeStamp)
	{
		long timeOfDay = timeStamp % TIME_DAY;
		if (timeOfDay < 0L)
		{
			timeOfDay += TIME_DAY;
		}
		return (int)(timeOfDay / TIME_HOUR);
	}

	/// <summary>
	/// Real-life date, for save files.
	/// </summary>
	public static string GetDateRL()
	{
		return DateTime.Now.ToString("yyyy-MM-dd");
	}

	/// <summary>
	/// Real-life clock time, for save files.
	/// </summary>
	public static string GetNowRL()
	{
		return DateTime.Now.ToString("HH:mm");
	}
	#endregion Calls_Get

	#region Calls_Convert
	/// <summary>
	/// Game minutes in the given number of years, to pass to ConvertToCoolMappedValue.
	/// </summary>
	public static float ConvertYearToMinuteFloat(float years)
	{
		return years * DAYS_PER_YEAR * 24f * 60f;
	}

	/// <summary>
	/// A duration in seconds of game time shown as in-game time: one second is one in-game minute,
	/// e.g. 1530 gives "1d 1h 30m". Zero units in front are left out.
	/// </summary>
	public static string ConvertToCoolMappedValue(float seconds)
	{
		long minutes = (long)Math.Ceiling(Math.Max(0f, seconds));
		long days = minutes / 1440L;
		long hours = (minutes % 1440L) / 60L;
		long rest = minutes % 60L;
		if (days > 0L)
		{
			return days + "d " + hours + "h " + rest + "m";
		}
		if (hours > 0L)
		{
			return hours + "h " + rest + "m";
		}
		return rest + "m";
	}

	/// <summary>
	/// A real duration in ms as hours, minutes and seconds, e.g. 3723000 gives "01:02:03".
	/// </summary>
	public static string ConvertToDoublePointMappedValue(long ms)
	{
		long totalSeconds = Math.Max(0L, ms) / 1000L;
		long hours = totalSeconds / 3600L;
		long minutes = (totalSeconds % 3600L) / 60L;
		long seconds = totalSeconds % 60L;
		return hours.ToString("00") + ":" + minutes.ToString("00") + ":" + seconds.ToString("00");
	}
	#endregion Calls_Convert
}
