/*
 * Declares the serializable shapes that JSON data is read into for game settings, tutorial
 * progress, sound and music entries, AI players and animal herds, plus the static methods that
 * turn some of them into runtime objects. SetSettings copies a JsonSettings object into the static
 * Settings and NTSettings values, then applies two override flags, so its steps run in a fixed
 * order. The Convert methods each build one runtime object from one JSON object, parsing colour
 * strings with ItemLoader.LoadColor and resolving keys through AIPlayerManager.MCS,
 * JsonPSI.Convert and AIControllerNpcBreakDown.GetTypeOfKey. The remaining classes are plain
 * containers whose field initializers supply the values a fresh instance starts with.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class ItemLoader
{
	public partial class JsonInit
	{
		/// <summary>
		/// Writes every field of j into global state, so the active settings reflect this object as
		/// soon as it returns. The body has three steps in a fixed order: a one-to-one copy, a
		/// derived player count, and two flag-driven overrides. The overrides must come after the
		/// copy; moved earlier, the copy would overwrite them. A null j throws
		/// NullReferenceException on the first line, after nothing has been changed.
		/// </summary>
		public static void SetSettings(ItemLoader.JsonInit.JsonSettings j)
		{
			Settings.AUDIO_MASTER = j.AUDIO_MASTER;
			Settings.AUDIO_MUSIC = j.AUDIO_MUSIC;
			Settings.AUDIO_EFFECTS = j.AUDIO_EFFECTS;
			Settings.AUDIO_AMBIENT = j.AUDIO_AMBIENT;
			Settings.AUDIO_MUSIC_INGAME = j.AUDIO_MUSIC_INGAME;
			Settings.MXAA = j.MXAA;
			Settings.FXAA = j.FXAA;
			Settings.SHADOWS_ON = j.SHADOWS_ON;
			Settings.SHADOWS_RES = j.SHADOWS_RES;
			Settings.SHADOWS_CAS = j.SHADOWS_CAS;
			Settings.VSYNC = j.VSYNC;
			Settings.TONEMAPPING = j.TONEMAPPING;
			Settings.COLOREXPOSURE = j.COLOREXPOSURE;
			Settings.COLORGRADING = j.COLORGRADING;
			Settings.DEPTHOFFIELD = j.DEPTHOFFIELD;
			Settings.DEPTHOFFIELD_VALUE = j.DEPTHOFFIELD_VALUE;
			Settings.CLOUDS = j.CLOUDS;
			Settings.SHADOW_DISTANCE = j.SHADOW_DISTANCE;
			Settings.GRASS_VIEW_RANGE = j.GRASS_VIEW_RANGE;
			Settings.PLANT_VIEW_RANGE = j.PLANT_VIEW_RANGE;
			Settings.TEMPERATURE_MODE = j.TemperatureMode;
			Settings.CURRENCY_MODE = j.CurrencyMode;
			Settings.AUTOSAVE_MODE = j.AutoSaveMode;
			Settings.TOOLTIP_MODE = j.ToolTipMode;
			Settings.CREATURE_HEALTH_PANEL_MODE = j.CreatureHealthPanelMode;
			Settings.NPC_NAME_PANEL_MODE = j.NpcNamePanelMode;
			Settings.ICON_SHOW_PANEL_MODE = j.IconShowPanelMode;
			Settings.ICON_COUNT_RANGE = j.ItemCountRange;
			Settings.RELATIONSHIP_ACTION_PENAL_MODE = j.RelationShipActionPanelMode;
			Settings.MOOD_ACTION_PENAL_MODE = j.MoodActionPanelMode;
			Settings.MOVE_SPEED = j.MOVE_SPEED;
			Settings.MOUSE_SENSITIVITY_ZOOM = j.MOUSE_SENSITIVITY_ZOOM;
			Settings.MOUSE_SENSITIVITY_ROTATION = j.MOUSE_SENSITIVITY_ROTATION;
			Settings.CAMACTION_ROTATION_SPEED = j.CAMACTION_ROTATION_SPEED;
			Settings.PLAYER_ROTATION_X_BORDER = j.PLAYER_ROTATION_X_BORDER;
			Settings.IS_SPACE_ACTIVATE_PLAY_MODE = j.IS_SPACE_ACTIVATE_PLAY_MODE;
			Settings.IS_STOP_ON_EVENTS_SP = j.IS_STOP_ON_EVENTS_SP;
			Settings.UI_LAYOUT = j.UILayout;
			// Both connection limits come from one flag: IS_4_COOP true gives 4 for Steam and
			// direct play, false gives 2. The JsonSettings default is false, so an unchanged
			// object yields 2 for both.
			NTSettings.MAX_PLAYERS_STEAM = ((!j.IS_4_COOP) ? 2 : 4);
			NTSettings.MAX_PLAYERS_DIRECT = ((!j.IS_4_COOP) ? 2 : 4);
			// Runs after ToolTipMode has been copied, so while IsChangeTT is true any stored
			// tooltip mode is replaced with S3. The flag is only read here, not cleared, so the
			// same object forces S3 again on every call.
			if (j.IsChangeTT)
			{
				Settings.TOOLTIP_MODE = Settings.TOOLTIPMODE.S3;
			}
			// Overrides six graphics values already copied above, so the stored ones do not
			// survive while IsUpdateGraphics is true. For example, a default JsonSettings copies
			// FXAA = 1 and then ends with Settings.FXAA = 5. The other five values match the class
			// defaults, so for them only non-default stored values change. The flag is not cleared
			// here.
			if (j.IsUpdateGraphics)
			{
				Settings.FXAA = 5;
				Settings.TONEMAPPING = 1;
				Settings.COLORGRADING = 1;
				Settings.DEPTHOFFIELD = 1;
				Settings.DEPTHOFFIELD_VALUE = 0.6f;
				Settings.CLOUDS = 1;
			}
		}

		/// <summary>
		/// Settings object in serialized form. Every field initializer is the value a new instance
		/// starts with, and SetSettings copies each field into Settings. The field names do not
		/// always match the Settings names: TemperatureMode goes to TEMPERATURE_MODE,
		/// ItemCountRange to ICON_COUNT_RANGE and UILayout to UI_LAYOUT.
		/// </summary>
		[Serializable]
		public class JsonSettings
		{
			public float AUDIO_MASTER = 1f;

			public float AUDIO_MUSIC = 1f;

			public float AUDIO_EFFECTS = 1f;

			/// <summary>
			/// No initializer, so ambient volume starts at 0, while the other four volumes start at
			/// 1.
			/// </summary>
			public float AUDIO_AMBIENT;

			public float AUDIO_MUSIC_INGAME = 1f;

			public int MXAA = 3;

			public int FXAA = 1;

			public int SHADOWS_ON = 1;

			public int SHADOWS_RES = 3;

			public int SHADOWS_CAS = 2;

			/// <summary>
			/// No initializer, so a new instance carries VSYNC = 0.
			/// </summary>
			public int VSYNC;

			public int TONEMAPPING = 1;

			public int COLOREXPOSURE = 4;

			public int COLORGRADING = 1;

			public int CLOUDS = 1;

			public int DEPTHOFFIELD = 1;

			public float DEPTHOFFIELD_VALUE = 0.6f;

			public float SHADOW_DISTANCE = 180f;

			public float GRASS_VIEW_RANGE = 150f;

			public float PLANT_VIEW_RANGE = 150f;

			/// <summary>
			/// Read only by SetSettings, which turns it into a limit of 4 players when true and 2
			/// when false.
			/// </summary>
			public bool IS_4_COOP;

			public Settings.TEMPERATUREMODE TemperatureMode;

			public Settings.CURRENCYMODE CurrencyMode;

			public Settings.AUTOSAVEMODE AutoSaveMode;

			/// <summary>
			/// Starts at S3, the same mode SetSettings forces when IsChangeTT is true.
			/// </summary>
			public Settings.TOOLTIPMODE ToolTipMode = Settings.TOOLTIPMODE.S3;

			public Settings.CREATURE_HEALTHPANEL_MODE CreatureHealthPanelMode = Settings.CREATURE_HEALTHPANEL_MODE.WHEN_HURT;

			public Settings.NPC_NAMEPANEL_MODE NpcNamePanelMode = Settings.NPC_NAMEPANEL_MODE.ALWAYS;

			public Settings.ICON_SHOWPANEL_MODE IconShowPanelMode = Settings.ICON_SHOWPANEL_MODE.ALWAYS;

			public Settings.RELATIONSHIP_ACTIONPENAL_MODE RelationShipActionPanelMode = Settings.RELATIONSHIP_ACTIONPENAL_MODE.IMPORTANT;

			public Settings.MOOD_ACTIONPENAL_MODE MoodActionPanelMode = Settings.MOOD_ACTIONPENAL_MODE.ON;

			public float ItemCountRange = 15f;

			public float MOVE_SPEED = 24.5f;

			public float CAMACTION_ROTATION_SPEED = 30f;

			public float MOUSE_SENSITIVITY_ROTATION = 1f;

			public float MOUSE_SENSITIVITY_ZOOM = 1f;

			/// <summary>
			/// Starts at x = 20, y = 70. SetSettings copies the whole vector into
			/// Settings.PLAYER_ROTATION_X_BORDER.
			/// </summary>
			public Vector2 PLAYER_ROTATION_X_BORDER = new Vector2(20f, 70f);

			public bool IS_SPACE_ACTIVATE_PLAY_MODE = true;

			public bool IS_STOP_ON_EVENTS_SP;

			public int UILayout = 1;

			/// <summary>
			/// Starts true, so SetSettings forces tooltip mode S3 unless this is set to false.
			/// </summary>
			public bool IsChangeTT = true;

			/// <summary>
			/// Starts true, so SetSettings replaces the six graphics values named there unless this
			/// is set to false.
			/// </summary>
			public bool IsUpdateGraphics = true;
		}

		/// <summary>
		/// Tutorial state, made of three string lists and seven trigger records. Every member is
		/// created by its initializer, so a new instance has empty lists and non-null triggers.
		/// </summary>
		[Serializable]
		public class JsonTutorial
		{
			public List<string> UsedHintKeys = new List<string>();

			public List<string> AlreadyTriggeredTutorialSections = new List<string>();

			public List<string> AlreadyReadTutorialSections = new List<string>();

			/// <summary>
			/// Each trigger below is its own JsonTutorialTrigger instance, so editing one does not
			/// change the others.
			/// </summary>
			public ItemLoader.JsonInit.JsonTutorialTrigger tTriggerColonistRequest = new ItemLoader.JsonInit.JsonTutorialTrigger();

			public ItemLoader.JsonInit.JsonTutorialTrigger tTriggerCombat = new ItemLoader.JsonInit.JsonTutorialTrigger();

			public ItemLoader.JsonInit.JsonTutorialTrigger tTriggerStatus = new ItemLoader.JsonInit.JsonTutorialTrigger();

			public ItemLoader.JsonInit.JsonTutorialTrigger tTriggerTrader = new ItemLoader.JsonInit.JsonTutorialTrigger();

			public ItemLoader.JsonInit.JsonTutorialTrigger tTriggerRoomOccupancy = new ItemLoader.JsonInit.JsonTutorialTrigger();

			public ItemLoader.JsonInit.JsonTutorialTrigger tTriggerCommunityRoom = new ItemLoader.JsonInit.JsonTutorialTrigger();

			public ItemLoader.JsonInit.JsonTutorialTrigger tTriggerHospitalRoom = new ItemLoader.JsonInit.JsonTutorialTrigger();
		}

		/// <summary>
		/// One timer and a started flag; a new instance has CurrentTime 0 and IsStart false.
		/// </summary>
		[Serializable]
		public class JsonTutorialTrigger
		{
			public float CurrentTime;

			public bool IsStart;
		}
	}

	/// <summary>
	/// Private to ItemLoader and, unlike its neighbours, not marked [Serializable]. UpdateDate
	/// starts as an empty string rather than null.
	/// </summary>
	private class JsonInitUpdate
	{
		public bool IsUpdateComing;

		public string UpdateDate = string.Empty;
	}

	/// <summary>
	/// Wrapper holding a list of sound-effect entries, created empty.
	/// </summary>
	[Serializable]
	public class JsonSFXInfoContainer
	{
		public List<ItemLoader.JsonSFXInfo> JsonSFXInfos = new List<ItemLoader.JsonSFXInfo>();
	}

	[Serializable]
	public class JsonSFXInfo
	{
		public string Key;

		/// <summary>
		/// Created by its initializer, so a new entry has a non-null PSIAudioInfo to pass to
		/// JsonPSI.Convert.
		/// </summary>
		public ItemLoader.JsonPSI.JsonPSIAudioInfo PSIAudioInfo = new ItemLoader.JsonPSI.JsonPSIAudioInfo();

		/// <summary>
		/// Builds a TSfxInfo with the same Key and passes the audio block to JsonPSI.Convert. A
		/// null j throws NullReferenceException.
		/// </summary>
		public static TSfxInfo Convert(ItemLoader.JsonSFXInfo j)
		{
			return new TSfxInfo
			{
				Key = j.Key,
				PSIAudioInfo = ItemLoader.JsonPSI.Convert(j.PSIAudioInfo)
			};
		}
	}

	/// <summary>
	/// Wrapper holding the music entry list, created empty.
	/// </summary>
	[Serializable]
	public class JsonBGMContainer
	{
		public List<ItemLoader.JsonBGM> JsonBGMs = new List<ItemLoader.JsonBGM>();
	}

	/// <summary>
	/// Music entry. FadeStart and FadeEnd start at 0 and Volume at 1, and SFXKey is a separate
	/// string field from Key.
	/// </summary>
	[Serializable]
	public class JsonBGM
	{
		public string Key;

		public string SFXKey;

		public float FadeStart;

		public float FadeEnd;

		public float Volume = 1f;
	}

	/// <summary>
	/// Wrapper holding a list of key-to-sound string pairs, created empty.
	/// </summary>
	[Serializable]
	public class JsonSFXContainer
	{
		public List<ItemLoader.JsonSFX> JsonSFXs = new List<ItemLoader.JsonSFX>();
	}

	[Serializable]
	public class JsonSFX
	{
		public string Key;

		public string SFX;
	}

	/// <summary>
	/// Groups the AI-player data classes with three Convert overloads. The compiler picks an
	/// overload by argument type, so each JSON class has exactly one converter here.
	/// </summary>
	[Serializable]
	public class JsonAIPlayers
	{
		/// <summary>
		/// MyID is a single int; IDs and DiplomacyTypes are two separate lists that start empty.
		/// </summary>
		[Serializable]
		public class JsonAIPlayerDiplomacyConnection
		{
			public int MyID;

			public List<int> IDs = new List<int>();

			public List<string> DiplomacyTypes = new List<string>();
		}

		/// <summary>
		/// Links a string Key to a list of integer tech IDs, created empty.
		/// </summary>
		[Serializable]
		public class JsonAIPlayerTechKey
		{
			public string Key;

			public List<int> TechIDs = new List<int>();
		}

		/// <summary>
		/// One AI player entry. Its three nested objects are created by initializers, so they are
		/// non-null unless replaced with null.
		/// </summary>
		[Serializable]
		public class JsonAIPlayer
		{
			public string Title;

			/// <summary>
			/// Starts as a key string rather than empty, so an entry that never sets it still has a
			/// non-empty name value.
			/// </summary>
			public string DefaultColonyName = "default_title_colonyname";

			public int DiplomacyID;

			public int OwnerID;

			public bool IsPlayer;

			public bool IsNpcsPlayer;

			public ItemLoader.JsonAIPlayers.JsonAIPlayerClothesColors JsonAIPlayerClothesColors = new ItemLoader.JsonAIPlayers.JsonAIPlayerClothesColors();

			public ItemLoader.JsonAIPlayers.JsonAIPlayerMaterialContainer JsonAIPlayerMaterialContainer = new ItemLoader.JsonAIPlayers.JsonAIPlayerMaterialContainer();

			/// <summary>
			/// Its KeyInfo starts as "default", the same string
			/// JsonAIPlayerMentalBreakDownInfoFull.KeyThis starts with.
			/// </summary>
			public ItemLoader.JsonAIPlayerMentalBreakDownInfoKS AIPlayerMentalBreakDownInfoKS = new ItemLoader.JsonAIPlayerMentalBreakDownInfoKS();
		}

		/// <summary>
		/// Colour strings, each parsed by the Convert overload below in list order.
		/// </summary>
		[Serializable]
		public class JsonAIPlayerClothesColors
		{
			public List<string> Colors = new List<string>();
		}

		[Serializable]
		public class JsonAIPlayerMaterialContainer
		{
			/// <summary>
			/// Key passed to AIPlayerManager.MCS by the material Convert overload.
			/// </summary>
			public string MCKey;
		}

		/// <summary>
		/// Colour set for one AI player. Each string is converted with ItemLoader.LoadColor, and
		/// the three Vector3 factor fields are copied unchanged. Defaults use three strings, each
		/// with eight hex digits after the hash.
		/// </summary>
		[Serializable]
		public class JsonAIPlayerGeneralColorContainer
		{
			public string Title;

			public string Key;

			public string ColorStartPosition = "#AAAAAAFF";

			public string ColorNpcNamePanels = "#AAAAAAFF";

			public string ColorNpcWatchPanels = "#AAAAAAFF";

			public string ColorItemZone = "#AAAAAAFF";

			/// <summary>
			/// Starts at (1, 0.2, 1); ItemZoneFactors, PlantZoneFactors and TradeZoneFactors share
			/// this default.
			/// </summary>
			public Vector3 ItemZoneFactors = new Vector3(1f, 0.2f, 1f);

			public string ColorPlantZone = "#AAAAAAFF";

			public Vector3 PlantZoneFactors = new Vector3(1f, 0.2f, 1f);

			public string ColorTradeZone = "#AAAAAAFF";

			public Vector3 TradeZoneFactors = new Vector3(1f, 0.2f, 1f);

			public string ColorTerrainJobMineCaves = "#AAAAAAFF";

			public string ColorTerrainJobDestroyBC = "#AAAAAAFF";

			public string ColorBluePrint = "#AAAAAAFF";

			public string ColorPowerCableBluePrint = "#AAAAAAFF";

			public string ColorPowerCableNoPower = "#AAAAAAFF";

			public string ColorPowerCablePower = "#AAAAAAFF";

			public string ColorPowerCableSwitchOn = "#AAAAAAFF";

			public string ColorPowerCableSwitchOff = "#AAAAAAFF";

			public string ColorPowerConnectorGenerator = "#AAAAAAFF";

			public string ColorPowerConnectorStorage = "#AAAAAAFF";

			public string ColorPowerConnectorConsumer = "#AAAAAAFF";

			public string ColorPowerConnectorPre = "#AAAAAAFF";

			public string ColorPowerConnectorLightningProtector = "#AAAAAAFF";

			public string ColorSpeedPanel = "#1D8300FF";

			public string ColorMenuNamePanels = "#1D8300FF";

			public string ColorEventSlotPanelFO = "#1D8300FF";

			public string ColorLPPre = "#1D8300FF";

			public string ColorLPValid = "#1D8300FF";

			public string ColorLPInvalid = "#1D8300FF";

			public string ColorSprinklerPre = "#1D8300FF";

			public string ColorSprinklerValid = "#1D8300FF";

			public string ColorSprinklerInvalid = "#1D8300FF";

			public string ColorMPControlValid = "#1D8300FF";

			public string ColorBuildComponentIconPanel = "#960000FF";

			public string ColorText = "#960000FF";

			public string ColorAnimalPanelHealthBar = "#960000FF";

			public string ColorAnimalPanelHealthBarHurt = "#960000FF";

			public string ColorAnimalPanelHealthBarWarning = "#960000FF";

			public string ColorAnimalPanelAttackIcon = "#960000FF";

			public string ColorAnimalPanelWarningIcon = "#960000FF";

			public string ColorAnimalPanelJobIcon = "#960000FF";
		}

		/// <summary>
		/// Builds the runtime colour list by parsing each string in order, so index n of the result
		/// comes from Colors[n]. An empty Colors gives an empty result, and a null Colors list
		/// throws NullReferenceException.
		/// </summary>
		public static AIPlayerClothesColors Convert(ItemLoader.JsonAIPlayers.JsonAIPlayerClothesColors j)
		{
			AIPlayerClothesColors aIPlayerClothesColors = new AIPlayerClothesColors();
			// Count is read once before the loop, and the loop adds only to the new object, never
			// to j.Colors.
			int num = 0;
			int count = j.Colors.Count;
			while (num < count)
			{
				aIPlayerClothesColors.Colors.Add(ItemLoader.LoadColor(j.Colors[num]));
				num++;
			}
			return aIPlayerClothesColors;
		}

		/// <summary>
		/// Resolves MCKey through AIPlayerManager.MCS when this runs. MCS must already hold an
		/// entry for that key, or the lookup cannot supply MCs.
		/// </summary>
		public static AIPlayerMaterialContainer Convert(ItemLoader.JsonAIPlayers.JsonAIPlayerMaterialContainer j)
		{
			AIPlayerMaterialContainer aIPlayerMaterialContainer = new AIPlayerMaterialContainer();
			aIPlayerMaterialContainer.MCs = AIPlayerManager.MCS[j.MCKey];
			return aIPlayerMaterialContainer;
		}

		/// <summary>
		/// Copies Title and Key and parses every colour string with LoadColor. Several targets have
		/// different names from their sources: ColorNpcNamePanels becomes ColorNamePanels,
		/// ColorNpcWatchPanels becomes ColorWatchPanels, ColorTerrainJobMineCaves becomes
		/// ColorTerrainJobMineBlock and ColorPowerConnectorLightningProtector becomes
		/// ColorPowerConnectorLightingProtector. A field renamed on either side must be changed
		/// here too.
		/// </summary>
		public static AIPlayerGeneralColorContainer Convert(ItemLoader.JsonAIPlayers.JsonAIPlayerGeneralColorContainer j)
		{
			return new AIPlayerGeneralColorContainer
			{
				Title = j.Title,
				Key = j.Key,
				ColorStartPosition = ItemLoader.LoadColor(j.ColorStartPosition),
				ColorNamePanels = ItemLoader.LoadColor(j.ColorNpcNamePanels),
				ColorWatchPanels = ItemLoader.LoadColor(j.ColorNpcWatchPanels),
				ColorItemZone = ItemLoader.LoadColor(j.ColorItemZone),
				ItemZoneFactors = j.ItemZoneFactors,
				ColorPlantZone = ItemLoader.LoadColor(j.ColorPlantZone),
				PlantZoneFactors = j.PlantZoneFactors,
				ColorTradeZone = ItemLoader.LoadColor(j.ColorTradeZone),
				TradeZoneFactors = j.TradeZoneFactors,
				ColorTerrainJobMineBlock = ItemLoader.LoadColor(j.ColorTerrainJobMineCaves),
				ColorTerrainJobDestroyBC = ItemLoader.LoadColor(j.ColorTerrainJobDestroyBC),
				ColorBluePrint = ItemLoader.LoadColor(j.ColorBluePrint),
				ColorPowerCableBluePrint = ItemLoader.LoadColor(j.ColorPowerCableBluePrint),
				ColorPowerCableNoPower = ItemLoader.LoadColor(j.ColorPowerCableNoPower),
				ColorPowerCablePower = ItemLoader.LoadColor(j.ColorPowerCablePower),
				ColorPowerCableSwitchOn = ItemLoader.LoadColor(j.ColorPowerCableSwitchOn),
				ColorPowerCableSwitchOff = ItemLoader.LoadColor(j.ColorPowerCableSwitchOff),
				ColorPowerConnectorGenerator = ItemLoader.LoadColor(j.ColorPowerConnectorGenerator),
				ColorPowerConnectorStorage = ItemLoader.LoadColor(j.ColorPowerConnectorStorage),
				ColorPowerConnectorConsumer = ItemLoader.LoadColor(j.ColorPowerConnectorConsumer),
				ColorPowerConnectorPre = ItemLoader.LoadColor(j.ColorPowerConnectorPre),
				ColorPowerConnectorLightingProtector = ItemLoader.LoadColor(j.ColorPowerConnectorLightningProtector),
				ColorSpeedPanel = ItemLoader.LoadColor(j.ColorSpeedPanel),
				ColorMenuNamePanels = ItemLoader.LoadColor(j.ColorMenuNamePanels),
				ColorEventSlotPanelFO = ItemLoader.LoadColor(j.ColorEventSlotPanelFO),
				ColorLPPre = ItemLoader.LoadColor(j.ColorLPPre),
				ColorLPValid = ItemLoader.LoadColor(j.ColorLPValid),
				ColorLPInvalid = ItemLoader.LoadColor(j.ColorLPInvalid),
				ColorSprinklerPre = ItemLoader.LoadColor(j.ColorSprinklerPre),
				ColorSprinklerValid = ItemLoader.LoadColor(j.ColorSprinklerValid),
				ColorSprinklerInvalid = ItemLoader.LoadColor(j.ColorSprinklerInvalid),
				ColorMPControlValid = ItemLoader.LoadColor(j.ColorMPControlValid),
				ColorBuildComponentIconPanel = ItemLoader.LoadColor(j.ColorBuildComponentIconPanel),
				ColorText = ItemLoader.LoadColor(j.ColorText),
				ColorAnimalPanelHealthBar = ItemLoader.LoadColor(j.ColorAnimalPanelHealthBar),
				ColorAnimalPanelHealthBarHurt = ItemLoader.LoadColor(j.ColorAnimalPanelHealthBarHurt),
				ColorAnimalPanelHealthBarWarning = ItemLoader.LoadColor(j.ColorAnimalPanelHealthBarWarning),
				ColorAnimalPanelAttackIcon = ItemLoader.LoadColor(j.ColorAnimalPanelAttackIcon),
				ColorAnimalPanelWarningIcon = ItemLoader.LoadColor(j.ColorAnimalPanelWarningIcon),
				ColorAnimalPanelJobIcon = ItemLoader.LoadColor(j.ColorAnimalPanelJobIcon)
			};
		}
	}

	/// <summary>
	/// Top-level AI player data: colour sets, players, diplomacy links and tech keys, each list
	/// created empty.
	/// </summary>
	[Serializable]
	public class JsonAIPlayerContainer
	{
		public List<ItemLoader.JsonAIPlayers.JsonAIPlayerGeneralColorContainer> JsonAIPlayerGeneralColorContainers = new List<ItemLoader.JsonAIPlayers.JsonAIPlayerGeneralColorContainer>();

		public List<ItemLoader.JsonAIPlayers.JsonAIPlayer> JsonAIPlayers = new List<ItemLoader.JsonAIPlayers.JsonAIPlayer>();

		public List<ItemLoader.JsonAIPlayers.JsonAIPlayerDiplomacyConnection> JsonAIPlayerDiplomacyConnections = new List<ItemLoader.JsonAIPlayers.JsonAIPlayerDiplomacyConnection>();

		public List<ItemLoader.JsonAIPlayers.JsonAIPlayerTechKey> JsonAIPlayerTechKeys = new List<ItemLoader.JsonAIPlayers.JsonAIPlayerTechKey>();
	}

	/// <summary>
	/// Break-down probabilities for one AITechKey, which starts as "start", the same default
	/// JsonAIHerdSpawnInfo uses.
	/// </summary>
	[Serializable]
	public class JsonAIPlayerMentalBreakDownInfo
	{
		public string AITechKey = "start";

		public List<ItemLoader.JsonAIPlayerMentalBreakDownInfo.JsonAIPlayerMentalBreakDownProbability> AIPlayerMentalBreakDownProbabilitys = new List<ItemLoader.JsonAIPlayerMentalBreakDownInfo.JsonAIPlayerMentalBreakDownProbability>();

		/// <summary>
		/// Copies the three probability values and AIEventTime as they are, and turns the Type
		/// string into a runtime type through AIControllerNpcBreakDown.GetTypeOfKey.
		/// </summary>
		public static AIPlayerMentalBreakDownInfo.AIPlayerMentalBreakDownProbability Convert(ItemLoader.JsonAIPlayerMentalBreakDownInfo.JsonAIPlayerMentalBreakDownProbability j)
		{
			return new AIPlayerMentalBreakDownInfo.AIPlayerMentalBreakDownProbability
			{
				Probability = j.Probability,
				ProbabilityDMD = j.ProbabilityDMD,
				ProbabilityDMU = j.ProbabilityDMU,
				AIEventTime = j.AIEventTime,
				Type = AIControllerNpcBreakDown.GetTypeOfKey(j.Type)
			};
		}

		/// <summary>
		/// All three probability fields start at 1, AIEventTime at 0 and Type at null.
		/// </summary>
		[Serializable]
		public class JsonAIPlayerMentalBreakDownProbability
		{
			public string Type;

			public float AIEventTime;

			public float Probability = 1f;

			public float ProbabilityDMU = 1f;

			public float ProbabilityDMD = 1f;
		}
	}

	/// <summary>
	/// Wrapper holding the full break-down sets, created empty.
	/// </summary>
	[Serializable]
	public class JsonAIPlayerMentalBreakDownInfoContainer
	{
		public List<ItemLoader.JsonAIPlayerMentalBreakDownInfoFull> AIPlayerMentalBreakDownInfoFull = new List<ItemLoader.JsonAIPlayerMentalBreakDownInfoFull>();
	}

	/// <summary>
	/// One named break-down set. KeyThis starts as "default" and holds a list of per-tech entries.
	/// </summary>
	[Serializable]
	public class JsonAIPlayerMentalBreakDownInfoFull
	{
		public string KeyThis = "default";

		public List<ItemLoader.JsonAIPlayerMentalBreakDownInfo> AIPlayerMentalBreakDownInfos = new List<ItemLoader.JsonAIPlayerMentalBreakDownInfo>();
	}

	[Serializable]
	public class JsonAIPlayerMentalBreakDownInfoKS
	{
		public string KeyInfo = "default";
	}

	/// <summary>
	/// Top-level herd data with separate lists for default herds and nest herds, both created
	/// empty.
	/// </summary>
	[Serializable]
	public class JsonAIHerdCreateInfoMainContainer
	{
		public List<ItemLoader.JsonAIHerdSpawnInfoContainerDefault> AIHerdSpawnInfoContainersDefault = new List<ItemLoader.JsonAIHerdSpawnInfoContainerDefault>();

		public List<ItemLoader.JsonAIHerdSpawnInfoContainerNest> AIHerdSpawnInfoContainersNest = new List<ItemLoader.JsonAIHerdSpawnInfoContainerNest>();
	}

	/// <summary>
	/// Base class with the fields shared by default and nest containers. TimeCheckSpecialJob starts
	/// at 15, and StartBCMProductionsFactor has no initializer, so it starts at (0, 0).
	/// </summary>
	[Serializable]
	public class JsonAIHerdSpawnInfoContainer
	{
		public string KeyThis;

		public float SpawnValue;

		public int ItemCreatureID;

		public ItemLoader.JsonAIEvolveInfo AIEvolveInfo = new ItemLoader.JsonAIEvolveInfo();

		public float TimeCheckSpecialJob = 15f;

		public Vector2 StartBCMProductionsFactor;

		public bool IsAnimalAttackPlantsEventMemeber;
	}

	/// <summary>
	/// Base class for per-tech spawn settings, extended by the default and nest spawn classes. Each
	/// Vector2 and Vector2Int default has x at or below y: for example, RangeAlpha starts at (10,
	/// 20) and WaitTimeJobJump at (120, 240).
	/// </summary>
	[Serializable]
	public class JsonAIHerdSpawnInfo
	{
		public string AITechKey = "start";

		/// <summary>
		/// Both components start at 10000, so the default describes a single value rather than a
		/// spread.
		/// </summary>
		public Vector2 RespawnTime = new Vector2(10000f, 10000f);

		public Vector2Int RangeAlpha = new Vector2Int(10, 20);

		public Vector2Int RangeBetas = new Vector2Int(2, 5);

		public Vector2 WaitTimeJobAttack = new Vector2(30f, 40f);

		public Vector2 WaitTimeJobDefend = new Vector2(10f, 20f);

		public Vector2 WaitTimeJobJump = new Vector2(120f, 240f);

		public Vector2 WaitTimeJobJumpDefend = new Vector2(20f, 40f);

		public Vector2 WaitTimeJobJumpAttack = new Vector2(20f, 40f);

		public ItemLoader.JsonAIAnimalHerdAttackEventInfo AIAnimalHerdAttackEventInfo = new ItemLoader.JsonAIAnimalHerdAttackEventInfo();
	}

	/// <summary>
	/// Default-herd container; adds a list of JsonAIHerdSpawnInfoDefault entries to the base
	/// fields.
	/// </summary>
	[Serializable]
	public class JsonAIHerdSpawnInfoContainerDefault : ItemLoader.JsonAIHerdSpawnInfoContainer
	{
		public List<ItemLoader.JsonAIHerdSpawnInfoDefault> AIHerdSpawnInfoDefaults = new List<ItemLoader.JsonAIHerdSpawnInfoDefault>();
	}

	/// <summary>
	/// Adds MaxUnits, which starts at 0, and SpawnRangeStart, which starts at (4, 6). MaxUnits is
	/// declared here and again in the nest class, not in the shared base.
	/// </summary>
	[Serializable]
	public class JsonAIHerdSpawnInfoDefault : ItemLoader.JsonAIHerdSpawnInfo
	{
		public int MaxUnits;

		public Vector2Int SpawnRangeStart = new Vector2Int(4, 6);
	}

	/// <summary>
	/// Nest-herd container; adds a list of JsonAIHerdSpawnInfoNest entries to the base fields.
	/// </summary>
	[Serializable]
	public class JsonAIHerdSpawnInfoContainerNest : ItemLoader.JsonAIHerdSpawnInfoContainer
	{
		public List<ItemLoader.JsonAIHerdSpawnInfoNest> AIHerdSpawnInfoNests = new List<ItemLoader.JsonAIHerdSpawnInfoNest>();
	}

	/// <summary>
	/// Nest-specific spawn settings. StartSpawnFactor starts at (0.7, 0.9), while NextMaxHealth,
	/// Level and MaxUnits start at 0. The defence-event object and the unit-slot list are created
	/// by their initializers.
	/// </summary>
	[Serializable]
	public class JsonAIHerdSpawnInfoNest : ItemLoader.JsonAIHerdSpawnInfo
	{
		public int ItemNestID;

		public Vector2 StartSpawnFactor = new Vector2(0.7f, 0.9f);

		public float NextMaxHealth;

		public int Level;

		public int MaxUnits;

		public ItemLoader.JsonAIAnimalNestDefenseEventInfo AIAnimalNestDefenseEventInfo = new ItemLoader.JsonAIAnimalNestDefenseEventInfo();

		public List<ItemLoader.JsonAIAnimalNestUnitSlot> AIAnimalNestUnitSlots = new List<ItemLoader.JsonAIAnimalNestUnitSlot>();
	}

	/// <summary>
	/// Herd attack timings and plant thresholds: both quit times start at 30, MinPlantsToDestroy at
	/// 50 and PlantsToDestroyFactor at 0.45.
	/// </summary>
	[Serializable]
	public class JsonAIAnimalHerdAttackEventInfo
	{
		public float TimeQuitEventAttackDirect = 30f;

		public float TimeQuitEventAttackPlants = 30f;

		public int MinPlantsToDestroy = 50;

		public float PlantsToDestroyFactor = 0.45f;
	}

	/// <summary>
	/// Sets its three ranges in the constructor rather than with field initializers. The effect on
	/// a new instance is the same: (10, 60), (5, 10) and (60, 120).
	/// </summary>
	[Serializable]
	public class JsonAIEvolveInfo
	{
		public Vector2 TimeEvolveNext;

		public Vector2 TimeEvolveCheck;

		public Vector2 TimeEvolveAfterAttack;

		public JsonAIEvolveInfo()
		{
			this.TimeEvolveNext = new Vector2(10f, 60f);
			this.TimeEvolveCheck = new Vector2(5f, 10f);
			this.TimeEvolveAfterAttack = new Vector2(60f, 120f);
		}
	}

	/// <summary>
	/// Top-level wrapper for animal attack settings, holding a list of keyed containers created
	/// empty.
	/// </summary>
	[Serializable]
	public class JsonAIAnimalAttackCreateInfoMainContainer
	{
		public List<ItemLoader.JsonAIAnimalAttackCreateInfoContainer> AIAnimalAttackCreateInfoContainers = new List<ItemLoader.JsonAIAnimalAttackCreateInfoContainer>();
	}

	/// <summary>
	/// One keyed group: KeyThis names it and the list holds its JsonAIAnimalAttackCreateInfo
	/// entries, created empty.
	/// </summary>
	[Serializable]
	public class JsonAIAnimalAttackCreateInfoContainer
	{
		public string KeyThis;

		public List<ItemLoader.JsonAIAnimalAttackCreateInfo> AIAnimalAttackCreateInfos = new List<ItemLoader.JsonAIAnimalAttackCreateInfo>();
	}
}
