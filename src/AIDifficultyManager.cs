/*
 * Keeps the current difficulty and the peace-time state in static fields, and turns the difficulty
 * into per-setting modifier values. Each DR_ array has four entries ordered like the DIFFICULTY
 * enum. Setting a difficulty stores the enum and copies the matching DR_ entry into each
 * DIFF_MODIFIER_ field through SetDifficultyModifier, then updates the tree-cut difficulty and the
 * UI. Peace time is an absolute game-time limit plus the IS_TIME_OF_PEACE_OVER flag. The server
 * ends peace once game time passes the limit and broadcasts the change, and clients apply the same
 * local change when the message arrives. Save and Load carry the difficulty, the limit and the
 * flag.
 */
using UnityEngine;

/// <summary>
/// AIDifficultyManager is a static class (can be accessed everywhere)
/// that changes (game mechanic) values for specific difficulties
/// </summary>
public static partial class AIDifficultyManager
{
	/// <summary>
	/// Scales a probability by a difficulty factor, using probabilityDMU when the factor is above 1
	/// and the reciprocal of the factor with probabilityDMD when it is below 1. For example,
	/// probability 0.2 with factor 2 and DMU 0.5 gives 0.2*2*0.5 = 0.2, while factor 0.5 with DMD
	/// 0.8 gives 0.2*2*0.8 = 0.32. The last return is reached only for a NaN factor, because every
	/// comparison with NaN is false.
	/// </summary>
	public static float GetDMProbability(float probability, float probabilityDMU, float probabilityDMD, float factor)
	{
		if (factor == 1f)
		{
			return probability;
		}
		if (factor > 1f)
		{
			return probability * factor * probabilityDMU;
		}
		if (factor < 1f)
		{
			return probability * (1f / factor) * probabilityDMD;
		}
		return probability;
	}

	/// <summary>
	/// The int value of this enum is the index used into every DR_ array, so it must stay in step
	/// with the array order.
	/// </summary>
	public static AIDifficultyManager.DIFFICULTY CURRRENT_DIFFICULTY = AIDifficultyManager.DIFFICULTY.NORMAL;

	/// <summary>
	/// Game-time base for the peace limit of a new game; ResetPeaceTimeDays adds 1440000 per peace
	/// day to it, so 12 days give 360000 + 12*1440000 = 17640000.
	/// </summary>
	public const long START_TIME_NEWGAME = 360000L;

	public const int MAX_PEACETIME_DAYS = 30;

	public static int CURRENT_PEACETIME_DAYS = 0;

	/// <summary>
	/// The colony-wide peacetime left based on CURRENT_PEACETIME_DAYS
	/// </summary>
	public static long CURRENT_PEACETIME_LIMIT = AIDifficultyManager.START_TIME_NEWGAME;

	/// <summary>
	/// The colony-wide bool of peac-time is over
	/// </summary>
	public static bool IS_TIME_OF_PEACE_OVER = true;

	/// <summary>
	/// Each DIFF_MODIFIER_ field holds the DR_ entry picked for the current difficulty, with the
	/// arrays ordered EASY, NORMAL, HARD, ACOLONY. Until a difficulty is first set, these fields
	/// keep their default of zero.
	/// </summary>
	public static float DIFF_MODIFIER_INJURY_CRITICAL_HIT_FROM_PLAYER;

	public static float[] DR_INJURY_CRITICAL_HIT_FROM_PLAYER = new float[] { 0.375f, 0.225f, 0.125f, 0f };

	public static float DIFF_MODIFIER_INJURY_CRITICAL_HIT_ON_PLAYER;

	public static float[] DR_INJURY_CRITICAL_HIT_ON_PLAYER = new float[] { -0.375f, -0.225f, -0.125f, 0f };

	public static float DIFF_MODIFIER_ANIMALGROUPS_SPAWN;

	public static float[] DR_ANIMALGROUPS_SPAWN = new float[] { 0.6f, 1f, 2f, 5f };

	public static float DIFF_MODIFIER_ANIMAL_FIGHTBACK_PROBABILITY;

	public static float[] DR_ANIMAL_FIGHTBACK_PROBABILITY = new float[] { 0.5f, 1f, 1.5f, 2f };

	public static float DIFF_MODIFIER_ANIMALNESTS_UNITS_PROBABILITY;

	public static float[] DR_ANIMALNESTS_UNITS_PROBABILITY = new float[] { 0.85f, 1f, 1.1f, 1.2f };

	public static float DIFF_MODIFIER_ANIMALNESTS_UNITSLOT_SPAWNTIME;

	public static float[] DR_ANIMALNESTS_UNITSLOT_SPAWNTIME = new float[] { 1.15f, 1f, 0.95f, 0.9f };

	public static float DIFF_MODIFIER_ANIMAL_FOREST_DEFENDERS_LIMIT;

	/// <summary>
	/// After each difficulty change, the ratio of the new to the old value of this limit is passed
	/// to the tree-cut difficulty.
	/// </summary>
	public static float[] DR_ANIMAL_FOREST_DEFENDERS_LIMIT = new float[] { 160f, 120f, 105f, 90f };

	public static float DIFF_MODIFIER_ANIMAL_FOREST_DEFENDERS_DOWN;

	public static float[] DR_ANIMAL_FOREST_DEFENDERS_DOWN = new float[] { 80f, 60f, 52f, 45f };

	public static float DIFF_MODIFIER_MOOD_GENERAL;

	public static float[] DR_MOOD_MOOD_GENERAL = new float[] { 0.8f, 1f, 1.05f, 1.1f };

	public static float DIFF_MODIFIER_MOOD_START;

	public static float[] DR_MOOD_START = new float[] { 1.25f, 1f, 0.85f, 0.7f };

	public static float DIFF_MODIFIER_ET_NEW_NPC_SPAWNRATE;

	public static float[] DR_ET_NEW_NPC_SPAWNRATE = new float[] { 0.9f, 1f, 1.05f, 1.1f };

	public static float DIFF_MODIFIER_ET_ENEMY_SPAWNRATE;

	public static float[] DR_ET_ENEMY_SPAWNRATE = new float[] { 1.65f, 1f, 0.85f, 0.7f };

	public static float DIFF_MODIFIER_ET_SPAWNRATE_DEFAULTEVENT;

	public static float[] DR_ET_SPAWNRATE_DEFAULTEVENT = new float[] { 0.95f, 1f, 1.05f, 1.1f };

	public static float DIFF_MODIFIER_LIGHTINGSTRIKE_PROBABILITY;

	public static float[] DR_LIGHTINGSTRIKE_PROBABILITY = new float[] { 1.1f, 1f, 0.9f, 0.8f };

	public static float DIFF_MODIFIER_LIGHTINGSTRIKE_COOLDOWN;

	public static float[] DR_LIGHTINGSTRIKE_COOLDOWN = new float[] { 480f, 360f, 280f, 180f };

	public static AIDifficultyManager.LIGHTINGSTRIKE_HIT_PROBABILITY DIFF_MODIFIER__LIGHTINGSTRIKE_HIT_PROBABILITY;

	/// <summary>
	/// Within each entry the five values add up to 1. For EASY that is 0.96 + 0.014 + 0.013 + 0.01
	/// + 0.003. The initializers assign by field name, so their order need not match the struct's
	/// field order.
	/// </summary>
	public static AIDifficultyManager.LIGHTINGSTRIKE_HIT_PROBABILITY[] DR_LIGHTINGSTRIKE_HIT_PROBABILITY = new AIDifficultyManager.LIGHTINGSTRIKE_HIT_PROBABILITY[]
	{
		new AIDifficultyManager.LIGHTINGSTRIKE_HIT_PROBABILITY
		{
			VALUE_NONE = 0.96f,
			VALUE_BUILDCOMPONENT = 0.014f,
			VALUE_TERRAINPLANT = 0.013f,
			VALUE_ANIMAL = 0.01f,
			VALUE_NPC = 0.003f
		},
		new AIDifficultyManager.LIGHTINGSTRIKE_HIT_PROBABILITY
		{
			VALUE_NONE = 0.92f,
			VALUE_BUILDCOMPONENT = 0.038f,
			VALUE_TERRAINPLANT = 0.021f,
			VALUE_ANIMAL = 0.014f,
			VALUE_NPC = 0.007f
		},
		new AIDifficultyManager.LIGHTINGSTRIKE_HIT_PROBABILITY
		{
			VALUE_NONE = 0.845f,
			VALUE_BUILDCOMPONENT = 0.07f,
			VALUE_TERRAINPLANT = 0.05f,
			VALUE_ANIMAL = 0.025f,
			VALUE_NPC = 0.01f
		},
		new AIDifficultyManager.LIGHTINGSTRIKE_HIT_PROBABILITY
		{
			VALUE_NONE = 0.75f,
			VALUE_BUILDCOMPONENT = 0.12f,
			VALUE_TERRAINPLANT = 0.065f,
			VALUE_ANIMAL = 0.042f,
			VALUE_NPC = 0.023f
		}
	};

	public static float DIFF_MODIFIER_SHORTCIRCUIT_COOLDOWN;

	public static float[] DR_SHORTCIRCUIT_COOLDOWN = new float[] { 600f, 360f, 280f, 180f };
	/// <summary>
	/// The Vector2 and Vector3 DR_ arrays are filled in the static constructor rather than inline,
	/// and are picked per difficulty like the float arrays.
	/// </summary>
	public static Vector2 DIFF_MODIFIER_AIEQUIPMENT_POINTS;
	public static Vector2[] DR_AIEQUIPMENT_POINTS;
	public static Vector2 DIFF_MODIFIER_AIEQUIPMENT_WEAPONS;
	public static Vector2[] DR_AIEQUIPMENT_WEAPONS;
	public static Vector2 DIFF_MODIFIER_AIC_SKILLS;
	public static Vector2[] DR_AIC_SKILLS;
	public static Vector2 DIFF_MODIFIER_AIC_TRAITS;
	public static Vector2[] DR_AIC_TRAITS;
	public static Vector2 DIFF_MODIFIER_AIEQUIPMENT_POINTS_NEST;
	public static Vector2[] DR_AIEQUIPMENT_POINTS_NEST;
	public static Vector2 DIFF_MODIFIER_AIEQUIPMENT_NEST;
	public static Vector2[] DR_AIEQUIPMENT_NEST;
	public static Vector2 DIFF_MODIFIER_AIEQUIPMENT_POINTS_ANIMAL_DEFEND;
	public static Vector2[] DR_AIEQUIPMENT_POINTS_ANIMAL_DEFEND;
	public static Vector2 DIFF_MODIFIER_AIEQUIPMENT_POINTS_AIQUEST_NEST;
	public static Vector2[] DR_AIEQUIPMENT_POINTS_AIQUEST_NEST;
	public static Vector2 DIFF_MODIFIER_AIC_NA_DESTRUCTION_VALUE;
	public static Vector2[] DR_AIC_NA_DESTRUCTION_VALUE;
	public static Vector2 DIFF_MODIFIER_SHORTCIRCUIT_PROBABILITY;
	public static Vector2[] DR_SHORTCIRCUIT_PROBABILITY;
	public static Vector3 DIFF_MODIFIER_AAP_MULTIPLIER;
	public static Vector3[] DR_AAP_MULTIPLIER;
	/// <summary>
	/// These spawn ranges are set once in the static constructor and are not changed by the
	/// difficulty setting.
	/// </summary>
	public static Vector2 LIGHTINGSTRIKE_SPAWN_RATE;
	public static Vector2 TREE_SPAWN_RATE;
	public static Vector2 PLANT_SPAWN_RATE;
	public static Vector2 ANIMALGROUP_SPAWN_RATE;
	public static Vector2 SPAWNRATE_ENEMYEVENT;
	public static Vector2 SPAWNRATE_ANIMALPLANTATTACK;
	public static Vector2 SPAWNRATE_COLONISTREQUEST;
	public static Vector2 SPAWNRATE_DEFAULTEVENT;
	public static Vector2 SPAWNTIME_FIRST_DEFAULTEVENT;
	public static Vector2 SPAWNRATE_TRADEREVENT;
	public static Vector2 SPAWNRATE_TRADEREVENT_FIRST;
	public static Vector2 SPAWNRATE_TRADEREVENT_RETRY;
	public static Vector2 SPAWNRATE_TRADEREVENT_LOAD;
	public static Vector3 SPAWNRATE_COLONISTS_MODIFIER;

	/// <summary>
	/// Holds the forest-defenders limit from before the latest difficulty change and serves as the
	/// divisor in UpdateAllDifficultyProperties.
	/// </summary>
	private static float old_DIFF_MODIFIER_ANIMAL_FOREST_DEFENDERS_LIMIT;

	/// <summary>
	/// Runs before the first use of the class, after the inline field initializers, so all DR_
	/// arrays exist before any difficulty is set.
	/// </summary>
	static AIDifficultyManager()
	{
		AIDifficultyManager.DR_AIEQUIPMENT_POINTS = new Vector2[]
		{
			new Vector2(0.6f, 0.785f),
			new Vector2(0.9f, 1.08f),
			new Vector2(1.15f, 1.35f),
			new Vector2(1.35f, 1.55f)
		};
		AIDifficultyManager.DR_AIEQUIPMENT_WEAPONS = new Vector2[]
		{
			new Vector2(0.25f, 0.25f),
			new Vector2(0.9f, 1.1f),
			new Vector2(3.5f, 4.5f),
			new Vector2(5.5f, 6.6f)
		};
		AIDifficultyManager.DR_AIC_SKILLS = new Vector2[]
		{
			new Vector2(0f, 0.08f),
			new Vector2(0.08f, 0.15f),
			new Vector2(0.15f, 0.45f),
			new Vector2(0.45f, 0.85f)
		};
		AIDifficultyManager.DR_AIC_TRAITS = new Vector2[]
		{
			new Vector2(0.01f, 0.15f),
			new Vector2(0.15f, 0.5f),
			new Vector2(1.2f, 2.5f),
			new Vector2(4f, 8f)
		};
		AIDifficultyManager.DR_AIEQUIPMENT_POINTS_NEST = new Vector2[]
		{
			new Vector2(0.5f, 0.7f),
			new Vector2(0.9f, 1.08f),
			new Vector2(1.15f, 1.35f),
			new Vector2(1.35f, 1.55f)
		};
		AIDifficultyManager.DR_AIEQUIPMENT_NEST = new Vector2[]
		{
			new Vector2(0.25f, 0.25f),
			new Vector2(0.9f, 1.1f),
			new Vector2(3.5f, 4.5f),
			new Vector2(5.5f, 6.6f)
		};
		AIDifficultyManager.DR_AIEQUIPMENT_POINTS_ANIMAL_DEFEND = new Vector2[]
		{
			new Vector2(0.5f, 0.7f),
			new Vector2(0.9f, 1.08f),
			new Vector2(1.15f, 1.35f),
			new Vector2(1.35f, 1.55f)
		};
		AIDifficultyManager.DR_AIEQUIPMENT_POINTS_AIQUEST_NEST = new Vector2[]
		{
			new Vector2(0.5f, 0.7f),
			new Vector2(0.9f, 1.08f),
			new Vector2(1.15f, 1.35f),
			new Vector2(1.35f, 1.55f)
		};
		AIDifficultyManager.DR_AIC_NA_DESTRUCTION_VALUE = new Vector2[]
		{
			new Vector2(0.15f, 0.2f),
			new Vector2(0.3f, 0.35f),
			new Vector2(0.4f, 0.5f),
			new Vector2(0.5f, 0.6f)
		};
		AIDifficultyManager.DR_SHORTCIRCUIT_PROBABILITY = new Vector2[]
		{
			new Vector2(200f, 280f),
			new Vector2(100f, 150f),
			new Vector2(80f, 110f),
			new Vector2(50f, 80f)
		};
		AIDifficultyManager.DR_AAP_MULTIPLIER = new Vector3[]
		{
			new Vector3(150f, 400f, 800f),
			new Vector3(120f, 300f, 600f),
			new Vector3(100f, 280f, 530f),
			new Vector3(80f, 220f, 450f)
		};
		AIDifficultyManager.LIGHTINGSTRIKE_SPAWN_RATE = new Vector2(120f, 180f);
		AIDifficultyManager.TREE_SPAWN_RATE = new Vector2(840f, 1140f);
		AIDifficultyManager.PLANT_SPAWN_RATE = new Vector2(950f, 1350f);
		AIDifficultyManager.ANIMALGROUP_SPAWN_RATE = new Vector2(850f, 1850f);
		AIDifficultyManager.SPAWNRATE_ENEMYEVENT = new Vector2(11520f, 14400f);
		AIDifficultyManager.SPAWNRATE_ANIMALPLANTATTACK = new Vector2(7920f, 13680f);
		AIDifficultyManager.SPAWNRATE_COLONISTREQUEST = new Vector2(7200f, 11520f);
		AIDifficultyManager.SPAWNRATE_COLONISTS_MODIFIER = new Vector3(0.8f, 0.9f, 1f);
		AIDifficultyManager.SPAWNRATE_DEFAULTEVENT = new Vector2(7200f, 11520f);
		AIDifficultyManager.SPAWNTIME_FIRST_DEFAULTEVENT = new Vector2(4320f, 5760f);
		AIDifficultyManager.SPAWNRATE_TRADEREVENT = new Vector2(11520f, 13824f);
		AIDifficultyManager.SPAWNRATE_TRADEREVENT_FIRST = new Vector2(11520f, 13824f);
		AIDifficultyManager.SPAWNRATE_TRADEREVENT_RETRY = new Vector2(2880f, 5760f);
		AIDifficultyManager.SPAWNRATE_TRADEREVENT_LOAD = new Vector2(7200f, 10080f);
	}

	/// <summary>
	/// Resets the SinglePlayer components after world is loaded
	/// </summary>
	public static void ReInitNewWorld()
	{
		// CURRENT_PEACETIME_DAYS and the limit are set independently here; the day count enters
		// the limit only through the ResetPeaceTimeDays methods.
		AIDifficultyManager.IS_TIME_OF_PEACE_OVER = false;
		AIDifficultyManager.CURRENT_PEACETIME_DAYS = 12;
		AIDifficultyManager.CURRENT_PEACETIME_LIMIT = AIDifficultyManager.START_TIME_NEWGAME;
	}

	/// <summary>
	/// Reinitializes all values so that SIngleplayer values are not relevant
	/// </summary>
	public static void ReInitAfterLoad()
	{
		// The after-load info panel is always hidden first, and it is re-initialised only in
		// single player when the limit holds -1.
		MainManager.UIManager.UITopMainPanelScript.UITopAfterLoadInfoPanelScript.gameObject.SetActive(false);
		if (NTSettings.IsSinglePlayer() && AIDifficultyManager.CURRENT_PEACETIME_LIMIT == -1L)
		{
			MainManager.UIManager.UITopMainPanelScript.UITopAfterLoadInfoPanelScript.ReInit();
		}
	}

	/// <summary>
	/// Resets the peace time days. Only allowed for client / host right now.
	/// </summary>
	public static void ResetPeaceTimeDays(int days)
	{
		AIDifficultyManager.CURRENT_PEACETIME_DAYS = days;
		// days * 1440000 is computed as an int before being added to the long, so more than 1491
		// days overflow. Counting starts from the new-game start time, not from the current game
		// time.
		AIDifficultyManager.CURRENT_PEACETIME_LIMIT = AIDifficultyManager.START_TIME_NEWGAME + AIDifficultyManager.CURRENT_PEACETIME_DAYS * 1440000;
		// Zero days ends peace at once through the flag, although the limit still equals
		// START_TIME_NEWGAME.
		AIDifficultyManager.IS_TIME_OF_PEACE_OVER = (AIDifficultyManager.CURRENT_PEACETIME_DAYS == 0);
		MainManager.UIManager.UITopMainPanelScript.UITopSettingsPanelScript.UITopSettingsGeneralPanelScript.UpdatePeaceTime();
	}

	/// <summary>
	/// Resets the peace time days. On server and client load.
	/// </summary>
	public static void ResetPeaceTimeDaysOnLoad(int days)
	{
		AIDifficultyManager.CURRENT_PEACETIME_DAYS = days;
		// Counts from the current game time instead of the new-game start; at game time 5000000
		// with 2 days, the limit is 5000000 + 2880000 = 7880000.
		AIDifficultyManager.CURRENT_PEACETIME_LIMIT = NTTimeManager.NTTimeGame + AIDifficultyManager.CURRENT_PEACETIME_DAYS * 1440000;
		AIDifficultyManager.IS_TIME_OF_PEACE_OVER = (AIDifficultyManager.CURRENT_PEACETIME_DAYS == 0);
		MainManager.UIManager.UITopMainPanelScript.UITopSettingsPanelScript.UITopSettingsGeneralPanelScript.UpdatePeaceTime();
	}

	/// <summary>
	/// Gets the peace time timestamp only for left time.
	/// </summary>
	public static long GetPeaceTimeLeft(long timeStamp)
	{
		// The result is clamped at 0, so once peace has ended (limit 0) every positive timestamp
		// gives 0 rather than a negative value.
		long num = AIDifficultyManager.CURRENT_PEACETIME_LIMIT - timeStamp;
		if (num < 0L)
		{
			return 0L;
		}
		return num;
	}

	/// <summary>
	/// Server Update that checks if peace-time is over then it will set NTPeaceMode
	/// </summary>
	public static void UpdateAIDifficultyManagerServer()
	{
		// The flag check comes first, so once peace is over the limit is no longer compared. The
		// strict < means peace ends only after game time has passed the limit.
		if (!AIDifficultyManager.IS_TIME_OF_PEACE_OVER && AIDifficultyManager.CURRENT_PEACETIME_LIMIT < NTTimeManager.NTTimeGame)
		{
			AIDifficultyManager.NTSetTimeOfPeaceOverServer();
		}
	}

	/// <summary>
	/// Client request to set time of peace unless; AIDifficultyManager thinks it is already time of peace over (this is delayed check)
	/// </summary>
	public static void NTSetTimeOfPeaceOverServer()
	{
		// This guard keeps repeated calls from sending the message and writing the log entry more
		// than once.
		if (AIDifficultyManager.IS_TIME_OF_PEACE_OVER)
		{
			return;
		}
		NTS_AISettingsChangePeaceMode nts = new NTS_AISettingsChangePeaceMode
		{
			IsInPeaceMode = true
		};
		// The server changes its own state before it sends the message to the clients.
		AIDifficultyManager.NTSetTimeOfPeaceOver();
		NetworkSettingsManager.SendAISettingsChangePeaceModeServer(nts);
	}

	/// <summary>
	/// Server message to set time of peace over
	/// </summary>
	public static void NTSetTimeOfPeaceOverClient(NTS_AISettingsChangePeaceMode nts)
	{
		// The message contents are not read; receiving it always ends peace locally.
		AIDifficultyManager.NTSetTimeOfPeaceOver();
	}

	/// <summary>
	/// NTSetTimeOfPeaceOver (both)
	/// </summary>
	private static void NTSetTimeOfPeaceOver()
	{
		AIDifficultyManager.IS_TIME_OF_PEACE_OVER = true;
		// Setting the limit to 0 makes IsInPeaceTime false and GetPeaceTimeLeft return 0 for any
		// non-negative timestamp.
		AIDifficultyManager.CURRENT_PEACETIME_LIMIT = 0L;
		MainManager.UIManager.UITopMainPanelScript.UITopSettingsPanelScript.UITopSettingsGeneralPanelScript.UpdatePeaceTime();
		LogInfo.AddMsg(LanguageManager.ReplaceColors(LanguageManager.GetEntry("ui_ingame_logmsg_peacetime_disable"), true, new Color[]
		{
			MainManager.Constants.COLOR_LM_RED
		}));
	}

	/// <summary>
	/// A timestamp equal to the limit already counts as outside peace.
	/// </summary>
	public static bool IsInPeaceTime(long timeStamp)
	{
		return timeStamp < AIDifficultyManager.CURRENT_PEACETIME_LIMIT;
	}

	/// <summary>
	/// Network requests difficulty changed and sets it on client and then replies to server/rest of clients.
	/// </summary>
	/// <param name="value">Value.</param>
	public static void NTSetDifficultyServer(int value)
	{
		// The message carries the current game time alongside the difficulty value.
		NTS_AISettingsChangeDifficulty nts = new NTS_AISettingsChangeDifficulty
		{
			TimeStamp = NTTimeManager.NTTimeGame,
			Difficulty = value
		};
		// The difficulty is applied locally before the message is sent to the others.
		AIDifficultyManager.NTSetDifficulty(value);
		NetworkSettingsManager.SendAISettingsChangeDifficultyServer(nts);
	}

	/// <summary>
	/// Sets difficulty to value
	/// </summary>
	/// <param name="nts"> NTS_AISettingsChangeDifficulty with a value</param>
	public static void NTSetDifficultyClient(NTS_AISettingsChangeDifficulty nts)
	{
		AIDifficultyManager.NTSetDifficulty(nts.Difficulty);
	}

	/// <summary>
	/// Sets difficulty outside of network
	/// </summary>
	/// <param name="value"> 0 == easy, 1 == normal, 2 == hard, 3 == a colony</param>
	public static void NTSetDifficultyBoth(int value)
	{
		// Public counterpart of NTSetDifficulty with the same steps and no network message. The
		// int cast is not checked: values of 4 or more fall back to the last DR_ entry with an
		// error log, while negative values make the array lookup throw.
		AIDifficultyManager.CURRRENT_DIFFICULTY = (AIDifficultyManager.DIFFICULTY)value;
		AIDifficultyManager.SetDifficultyModifiersByDifficulty(AIDifficultyManager.CURRRENT_DIFFICULTY);
		AIDifficultyManager.UpdateAllDifficultyProperties();
		Log.Writeln(Log.INFO, "Difficulty set to: " + AIDifficultyManager.CURRRENT_DIFFICULTY.ToString());
		MainManager.UIManager.UITopMainPanelScript.UITopSettingsPanelScript.UITopSettingsGeneralPanelScript.UpdateDifficulty();
	}

	/// <summary>
	/// Sets difficulty outside of network
	/// </summary>
	/// <param name="value"> 0 == easy, 1 == normal, 2 == hard, 3 == a colony</param>
	private static void NTSetDifficulty(int value)
	{
		AIDifficultyManager.CURRRENT_DIFFICULTY = (AIDifficultyManager.DIFFICULTY)value;
		// Modifiers must be set before UpdateAllDifficultyProperties, which reads the new
		// forest-defenders limit.
		AIDifficultyManager.SetDifficultyModifiersByDifficulty(AIDifficultyManager.CURRRENT_DIFFICULTY);
		AIDifficultyManager.UpdateAllDifficultyProperties();
		Log.Writeln(Log.INFO, "Difficulty set to: " + AIDifficultyManager.CURRRENT_DIFFICULTY.ToString());
		MainManager.UIManager.UITopMainPanelScript.UITopSettingsPanelScript.UITopSettingsGeneralPanelScript.UpdateDifficulty();
	}

	/// <summary>
	/// Sets the difficulty value right before the game started/loaded
	/// </summary>
	public static void SetDifficultyNewGameMenu(int value)
	{
		// Goes through the same local path as network and load changes, so menu, network and load
		// all produce the same modifiers.
		AIDifficultyManager.NTSetDifficulty(value);
	}

	/// <summary>
	/// Sets the different modifiers by difficulty. Call that when you want to change the difficulty.
	/// </summary>
	/// <param name="diff">DIFFICULTY: Easy, Normal, Hard or Colony</param>
	private static void SetDifficultyModifiersByDifficulty(AIDifficultyManager.DIFFICULTY diff)
	{
		// The order of these calls matters only for the forest-defenders limit, whose previous
		// value must be saved before it is overwritten.
		AIDifficultyManager.SetDifficultyModifier<float>(ref AIDifficultyManager.DIFF_MODIFIER_INJURY_CRITICAL_HIT_FROM_PLAYER, AIDifficultyManager.DR_INJURY_CRITICAL_HIT_FROM_PLAYER, diff);
		AIDifficultyManager.SetDifficultyModifier<float>(ref AIDifficultyManager.DIFF_MODIFIER_INJURY_CRITICAL_HIT_ON_PLAYER, AIDifficultyManager.DR_INJURY_CRITICAL_HIT_ON_PLAYER, diff);
		AIDifficultyManager.SetDifficultyModifier<Vector2>(ref AIDifficultyManager.DIFF_MODIFIER_AIEQUIPMENT_WEAPONS, AIDifficultyManager.DR_AIEQUIPMENT_WEAPONS, diff);
		AIDifficultyManager.SetDifficultyModifier<Vector2>(ref AIDifficultyManager.DIFF_MODIFIER_AIEQUIPMENT_POINTS, AIDifficultyManager.DR_AIEQUIPMENT_POINTS, diff);
		AIDifficultyManager.SetDifficultyModifier<Vector2>(ref AIDifficultyManager.DIFF_MODIFIER_AIC_SKILLS, AIDifficultyManager.DR_AIC_SKILLS, diff);
		AIDifficultyManager.SetDifficultyModifier<Vector2>(ref AIDifficultyManager.DIFF_MODIFIER_AIC_TRAITS, AIDifficultyManager.DR_AIC_TRAITS, diff);
		AIDifficultyManager.SetDifficultyModifier<float>(ref AIDifficultyManager.DIFF_MODIFIER_ANIMALGROUPS_SPAWN, AIDifficultyManager.DR_ANIMALGROUPS_SPAWN, diff);
		AIDifficultyManager.SetDifficultyModifier<float>(ref AIDifficultyManager.DIFF_MODIFIER_ANIMAL_FIGHTBACK_PROBABILITY, AIDifficultyManager.DR_ANIMAL_FIGHTBACK_PROBABILITY, diff);
		AIDifficultyManager.SetDifficultyModifier<float>(ref AIDifficultyManager.DIFF_MODIFIER_ANIMALNESTS_UNITS_PROBABILITY, AIDifficultyManager.DR_ANIMALNESTS_UNITS_PROBABILITY, diff);
		AIDifficultyManager.SetDifficultyModifier<float>(ref AIDifficultyManager.DIFF_MODIFIER_ANIMALNESTS_UNITSLOT_SPAWNTIME, AIDifficultyManager.DR_ANIMALNESTS_UNITSLOT_SPAWNTIME, diff);
		AIDifficultyManager.SetDifficultyModifier<Vector2>(ref AIDifficultyManager.DIFF_MODIFIER_AIEQUIPMENT_NEST, AIDifficultyManager.DR_AIEQUIPMENT_NEST, diff);
		AIDifficultyManager.SetDifficultyModifier<Vector2>(ref AIDifficultyManager.DIFF_MODIFIER_AIEQUIPMENT_POINTS_NEST, AIDifficultyManager.DR_AIEQUIPMENT_POINTS_NEST, diff);
		// Saved here, just before the overwrite, so the divisor is the value from before this
		// change.
		AIDifficultyManager.old_DIFF_MODIFIER_ANIMAL_FOREST_DEFENDERS_LIMIT = AIDifficultyManager.DIFF_MODIFIER_ANIMAL_FOREST_DEFENDERS_LIMIT;
		AIDifficultyManager.SetDifficultyModifier<float>(ref AIDifficultyManager.DIFF_MODIFIER_ANIMAL_FOREST_DEFENDERS_LIMIT, AIDifficultyManager.DR_ANIMAL_FOREST_DEFENDERS_LIMIT, diff);
		AIDifficultyManager.SetDifficultyModifier<float>(ref AIDifficultyManager.DIFF_MODIFIER_ANIMAL_FOREST_DEFENDERS_DOWN, AIDifficultyManager.DR_ANIMAL_FOREST_DEFENDERS_DOWN, diff);
		AIDifficultyManager.SetDifficultyModifier<Vector2>(ref AIDifficultyManager.DIFF_MODIFIER_AIEQUIPMENT_POINTS_ANIMAL_DEFEND, AIDifficultyManager.DR_AIEQUIPMENT_POINTS_ANIMAL_DEFEND, diff);
		AIDifficultyManager.SetDifficultyModifier<Vector2>(ref AIDifficultyManager.DIFF_MODIFIER_AIEQUIPMENT_POINTS_AIQUEST_NEST, AIDifficultyManager.DR_AIEQUIPMENT_POINTS_AIQUEST_NEST, diff);
		AIDifficultyManager.SetDifficultyModifier<float>(ref AIDifficultyManager.DIFF_MODIFIER_ET_NEW_NPC_SPAWNRATE, AIDifficultyManager.DR_ET_NEW_NPC_SPAWNRATE, diff);
		AIDifficultyManager.SetDifficultyModifier<float>(ref AIDifficultyManager.DIFF_MODIFIER_ET_ENEMY_SPAWNRATE, AIDifficultyManager.DR_ET_ENEMY_SPAWNRATE, diff);
		AIDifficultyManager.SetDifficultyModifier<float>(ref AIDifficultyManager.DIFF_MODIFIER_ET_SPAWNRATE_DEFAULTEVENT, AIDifficultyManager.DR_ET_SPAWNRATE_DEFAULTEVENT, diff);
		AIDifficultyManager.SetDifficultyModifier<float>(ref AIDifficultyManager.DIFF_MODIFIER_MOOD_GENERAL, AIDifficultyManager.DR_MOOD_MOOD_GENERAL, diff);
		AIDifficultyManager.SetDifficultyModifier<float>(ref AIDifficultyManager.DIFF_MODIFIER_MOOD_START, AIDifficultyManager.DR_MOOD_START, diff);
		AIDifficultyManager.SetDifficultyModifier<Vector2>(ref AIDifficultyManager.DIFF_MODIFIER_AIC_NA_DESTRUCTION_VALUE, AIDifficultyManager.DR_AIC_NA_DESTRUCTION_VALUE, diff);
		AIDifficultyManager.SetDifficultyModifier<float>(ref AIDifficultyManager.DIFF_MODIFIER_LIGHTINGSTRIKE_PROBABILITY, AIDifficultyManager.DR_LIGHTINGSTRIKE_PROBABILITY, diff);
		AIDifficultyManager.SetDifficultyModifier<float>(ref AIDifficultyManager.DIFF_MODIFIER_LIGHTINGSTRIKE_COOLDOWN, AIDifficultyManager.DR_LIGHTINGSTRIKE_COOLDOWN, diff);
		AIDifficultyManager.SetDifficultyModifier<AIDifficultyManager.LIGHTINGSTRIKE_HIT_PROBABILITY>(ref AIDifficultyManager.DIFF_MODIFIER__LIGHTINGSTRIKE_HIT_PROBABILITY, AIDifficultyManager.DR_LIGHTINGSTRIKE_HIT_PROBABILITY, diff);
		AIDifficultyManager.SetDifficultyModifier<Vector2>(ref AIDifficultyManager.DIFF_MODIFIER_SHORTCIRCUIT_PROBABILITY, AIDifficultyManager.DR_SHORTCIRCUIT_PROBABILITY, diff);
		AIDifficultyManager.SetDifficultyModifier<float>(ref AIDifficultyManager.DIFF_MODIFIER_SHORTCIRCUIT_COOLDOWN, AIDifficultyManager.DR_SHORTCIRCUIT_COOLDOWN, diff);
		AIDifficultyManager.SetDifficultyModifier<Vector3>(ref AIDifficultyManager.DIFF_MODIFIER_AAP_MULTIPLIER, AIDifficultyManager.DR_AAP_MULTIPLIER, diff);
	}

	public static string GetDescDifficulty0()
	{
		// Any value other than EASY, NORMAL or HARD, including ACOLONY, falls through to the
		// deadly description.
		if (AIDifficultyManager.CURRRENT_DIFFICULTY == AIDifficultyManager.DIFFICULTY.EASY)
		{
			return LanguageManager.GetEntry("ui_newgame_menu_scenario_difficulty_easy_desc");
		}
		if (AIDifficultyManager.CURRRENT_DIFFICULTY == AIDifficultyManager.DIFFICULTY.NORMAL)
		{
			return LanguageManager.GetEntry("ui_newgame_menu_scenario_difficulty_normal_desc");
		}
		if (AIDifficultyManager.CURRRENT_DIFFICULTY == AIDifficultyManager.DIFFICULTY.HARD)
		{
			return LanguageManager.GetEntry("ui_newgame_menu_scenario_difficulty_hard_desc");
		}
		return LanguageManager.GetEntry("ui_newgame_menu_scenario_difficulty_deadly_desc");
	}

	public static string GetDescDifficulty1()
	{
		// Uses the same choice as GetDescDifficulty0 but returns the second description entry of
		// each level.
		if (AIDifficultyManager.CURRRENT_DIFFICULTY == AIDifficultyManager.DIFFICULTY.EASY)
		{
			return LanguageManager.GetEntry("ui_newgame_menu_scenario_difficulty_easy_desc2");
		}
		if (AIDifficultyManager.CURRRENT_DIFFICULTY == AIDifficultyManager.DIFFICULTY.NORMAL)
		{
			return LanguageManager.GetEntry("ui_newgame_menu_scenario_difficulty_normal_desc2");
		}
		if (AIDifficultyManager.CURRRENT_DIFFICULTY == AIDifficultyManager.DIFFICULTY.HARD)
		{
			return LanguageManager.GetEntry("ui_newgame_menu_scenario_difficulty_hard_desc2");
		}
		return LanguageManager.GetEntry("ui_newgame_menu_scenario_difficulty_deadly_desc2");
	}

	/// <summary>
	/// Sets the difficulty modifier by using the diffRange according to the difficulty.
	/// </summary>
	/// <param name="diffModifier">Difficulty modifier reference.</param>
	/// <param name="diffRange">Difficulty range.</param>
	/// <param name="diff">Difficulty.</param>
	private static void SetDifficultyModifier<T>(ref T diffModifier, T[] diffRange, AIDifficultyManager.DIFFICULTY diff)
	{
		// The enum's int value is the index, so HARD (2) with a four-entry array picks entry 2. An
		// index past the end logs an error and uses the last entry; an index below 0 is not
		// checked.
		int num = (int)diff;
		if (num >= diffRange.Length)
		{
			Log.Writeln(Log.ERROR, "AIDifficultyModifier not existing! " + diff);
			diffModifier = diffRange[diffRange.Length - 1];
			return;
		}
		diffModifier = diffRange[num];
	}

	/// <summary>
	/// Updates all difficulty properties.
	/// </summary>
	private static void UpdateAllDifficultyProperties()
	{
		// Passes the new limit divided by the old one; a change from NORMAL to HARD gives 105 /
		// 120 = 0.875.
		AIEventTriggerManager.TrySetTreeCutDifficulty(AIDifficultyManager.DIFF_MODIFIER_ANIMAL_FOREST_DEFENDERS_LIMIT / AIDifficultyManager.old_DIFF_MODIFIER_ANIMAL_FOREST_DEFENDERS_LIMIT);
		// The quest panel is refreshed only once a scene is loaded, since a difficulty set from
		// the new-game menu comes before that.
		if (NTSettings.IS_SCENE_LOADED)
		{
			MainManager.UIManager.UIQuestMainPanelScript.ReInitAcceptTasks();
		}
	}

	/// <summary>
	/// Load the specified save (only happens on server).
	/// </summary>
	/// <param name="save">SaveAIDifficultyManager class instance</param>
	public static void Load(SaveAIDifficultyManager save)
	{
		// The difficulty is applied first, which also refreshes the UI, and then the saved limit
		// and flag overwrite the peace state. CURRENT_PEACETIME_DAYS is not restored here.
		AIDifficultyManager.NTSetDifficulty((int)save.Difficulty);
		AIDifficultyManager.CURRENT_PEACETIME_LIMIT = save.CURRENT_PEACETIME_LIMIT;
		AIDifficultyManager.IS_TIME_OF_PEACE_OVER = save.IS_TIME_OF_PEACE_OVER;
		MainManager.UIManager.UITopMainPanelScript.UITopSettingsPanelScript.UITopSettingsGeneralPanelScript.UpdatePeaceTime();
	}

	/// <summary>
	/// Save this instance (only happens on server).
	/// </summary>
	/// <returns>SaveAIDifficultyManager class instance</returns>
	public static SaveAIDifficultyManager Save()
	{
		// Only the difficulty, the limit and the flag are stored; the peace day count is not.
		return new SaveAIDifficultyManager
		{
			Difficulty = AIDifficultyManager.CURRRENT_DIFFICULTY,
			CURRENT_PEACETIME_LIMIT = AIDifficultyManager.CURRENT_PEACETIME_LIMIT,
			IS_TIME_OF_PEACE_OVER = AIDifficultyManager.IS_TIME_OF_PEACE_OVER
		};
	}

	/// <summary>
	/// The order of these values is the index order of every DR_ array, so adding or moving a value
	/// shifts the lookups.
	/// </summary>
	public enum DIFFICULTY
	{
		EASY,
		NORMAL,
		HARD,
		ACOLONY
	}

	/// <summary>
	/// One set of lightning-strike hit values per difficulty; see DR_LIGHTINGSTRIKE_HIT_PROBABILITY
	/// for the entries.
	/// </summary>
	public struct LIGHTINGSTRIKE_HIT_PROBABILITY
	{
		public float VALUE_NONE;
		public float VALUE_BUILDCOMPONENT;
		public float VALUE_TERRAINPLANT;
		public float VALUE_NPC;
		public float VALUE_ANIMAL;
	}
}
