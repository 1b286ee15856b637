/*
 * Holds the game's global configuration as static state on a MonoBehaviour. It covers mode enums
 * with their current selections, layer indices resolved once when the class loads, item IDs, bit
 * masks, and graphics, control, audio and UI limit values. Nearly everything is public static, so
 * a write from any caller is seen by every other reader. Version handling pairs the formatting of
 * VERSION with a string parser and a greater-or-equal comparison. A few setters also push the
 * chosen mode into other managers, so the mode field and those managers stay in step only when
 * changes go through those setters.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every data member here is static or const, and the rest are nested types, so all values belong
/// to the class rather than to any component instance it is attached to.
/// </summary>
public class Settings : MonoBehaviour {
	public enum TEMPERATUREMODE {
		CELSIUS,
		FAHRENHEIT,
		KELVIN,
	};

    public enum CURRENCYMODE {
        DOLLAR,
        EURO,
        POUND,
        RUBLE,
    };

	public enum ARTILLERY_VIS {
		THIS,
		ALL,
		NONE,
	};

	public enum LIGHTNINGPROTECTOR_VIS {
		THIS,
		ALL,
		NONE,
	};

    public enum SPRINKLER_VIS {
        THIS,
        ALL,
        NONE,
    };

    public enum AUTOSAVEMODE {
        HOURS_24,
		HOURS_12,
		HOURS_6,
		OFF,
	};

	//popupmenu dropdown
	public enum TOOLTIPMODE {
		/// <summary>
		/// Underlying values follow declaration order, so S1 is 0 and OFF is 4; OFF comes last
		/// here, unlike in EXPLORERMODE, where it is 0.
		/// </summary>
		S1, S2, S3, S4,OFF
	};
    
	//popupmenu list entry
	public enum NPCASSIGNMODE {
		/// <summary>
		/// ON is 0 and OFF is 1, the reverse of EXPLORERMODE and TREE_TRANSPARENT_MODE, so code
		/// that casts these enums to or from int must not assume that OFF is 0.
		/// </summary>
		ON, OFF
	};

	//popupmenu list entry
	public enum POWERSYSTEMMODE {
		ALWAYS, WHEN_IN_POWER_MODE
	};

	//popupmenu list entry
	public enum EXPLORERMODE {
		OFF, ON
	};


	//popupmenu list entry
	public enum TECHSPEEDMODE {
		DEFAULT, FAST, MP
	};


	//popupmenu list entry
	public enum TRANSPARENTMODE {
		COMBINED, OPEN, FORCE_OFF
	};



    public const ulong APPID = 0;
    public const string GAMENAME = "AColony";
    /// <summary>
    /// INIT_GAME_MODE compares against this value. A mode string equal to it clears IS_GAME_MODE,
    /// and any other string, GAME_MODE included, sets it.
    /// </summary>
    public const string DEV_MODE = "dev1234";
	public const string GAME_MODE = "game";
	/// <summary>
	/// GetVersionStr pads only z to three digits, so (0, 1, 3) prints as "0.1.003".
	/// </summary>
	public static Vector3Int VERSION = new Vector3Int(0, 1, 3);
	public static string SAVEFILES_DELETEALL_MSG = ("modifyingThisStringWillDeleteAllSaveFiles1");
	public static bool SAVE_IS_CREATED_NEW_FOLDER = false;
	public static bool SAVE_IS_DELETEALL = false;
	public static bool SAVE_IS_ALLOWED_UPDATE = false;
	public static bool SAVE_IS_UPDATE_COMING = false;
	public static bool SAVE_IS_CORRUPTED_INIT = false;
	public static Vector3Int VERSION_SAVEFILES_ALLOWED = new Vector3Int(0, 1, 0); //0.1.0
    public static string SAVE_NEXT_UPDATE = string.Empty;
    public static bool IS_LANGUAGESELECT_START = false;

    //max alle human NPCs
    public static int MAX_COLONISTS_PER_PLAYER = 15;

    /// <summary>
    /// NameToLayer runs once, during static initialization. Unity returns -1 for a layer name that
    /// is not defined in the project, so a renamed layer appears here as -1 rather than as an
    /// error.
    /// </summary>
    public static readonly int LAYER_CREATURES = LayerMask.NameToLayer("CreatureLayer");
	public static readonly int LAYER_BUILDCOMPONENT = LayerMask.NameToLayer("Default");
	public static readonly int LAYER_BUILDCOMPONENT_TRANSPARENT = LayerMask.NameToLayer("BuildComponentTransparentLayer");
	public static readonly int LAYER_BUILDCOMPONENT_PRE = LayerMask.NameToLayer("BuildComponentPreLayer");
	public static readonly int LAYER_BUILDCOMPONENT_PRE_TRANSPARENT = LayerMask.NameToLayer("BuildComponentPreTransparentLayer");
	public static readonly int LAYER_BUILD_ROOFZONE = LayerMask.NameToLayer("BuildRoofZoneLayer");
	public static readonly int LAYER_HIGHLIGHT = LayerMask.NameToLayer("HighLightLayer");
	public static readonly int LAYER_BUILD_POWERCABLE = LayerMask.NameToLayer("BuildPowerCableLayer");
	public static readonly int LAYER_HIGHLIGT_POWERCABLE = LayerMask.NameToLayer("HighLightPowerCableLayer");

    public const float GRAVITY = (9.81f);
    public const float ROOF_OFFSET = 0.67f;

	//playerdata
	public static string NAME = "SamPlayer";
	public static string FIRSTNAME = "Sam";
	public static string LASTNAME = "Player";
	public static string UNKNOWN = "Unknown";
	public static int ITEMID_CURRENCY = 256;
	public static int ITEMID_ALLQUESTITEMS = 515;

	//autoupdate
	public static string LAST_UPDATE = string.Empty;

    //visibility
    public static bool IS_CUSTOM_SKYBOX = true;
    public static bool IS_VISUALIZE_ZONES = true;
    public static bool IS_HIGHLIGHT = false;
    
    //gameflow
    public static float SPEED_MODIFIER_FF = 5.0f;
    public static float SPEED_MODIFIER_FF_TOOLS = 2.0f;
    public static float SPEED_MODIFIER_FF_SPECIAL = 2.0f;
    public static float SPEED_MODIFIER_FF_RAIN = 1.8f;

    public static bool IS_FORCED_PAUSE = false;

	//skins
	private static bool IS_GAME_MODE = true;
	public static bool IS_GAMEMODE { get { return true; } private set { } }

	private static bool IS_DEMO_MODE = false;
	public static bool IS_DEMOMODE { get { return false; } private set { } }

	public static bool IS_CHECK_DISABLE { get { return false; } private set { } }

	public static float ICON_COUNT_RANGE = 15;

    //sizes
    public const int TERRAIN_HILL_BORDER = 10;
	public const int FAKE_TREE_BORDER_SIZE = 5;
	public const float FAKE_TREE_DENSITY = 0.12f;
    public const int MAX_PRIORITY_CONSTRUCTIONS = 9;
    public static int PRIORITY_BLUEPRINT_BUILD = 0;
    /// <summary>
    /// Starts at MAX_PRIORITY_CONSTRUCTIONS, which is 9, while PRIORITY_BLUEPRINT_BUILD starts at
    /// 0.
    /// </summary>
    public static int PRIORITY_BLUEPRINT_MOVE = MAX_PRIORITY_CONSTRUCTIONS;

    //constants
    public static readonly string DEFAULT_MSG = "the devidiot forget to place a msg here";

	//player
	public static Vector2 PLAYER_ROTATION_X_BORDER = new Vector2(20.0f, 70.0f);

	//AI
	public static readonly int NPCJOB_MAX_ITEMCONTAINERS = 8;
	/// <summary>
	/// Takes TERRAIN_HILL_BORDER's value of 10, so changing that terrain constant also changes this
	/// job limit.
	/// </summary>
	public static readonly int NPCJOB_MAX_BUILDCOMPONENTS = TERRAIN_HILL_BORDER;
	public static readonly int HUMANWALKHEIGHT = 2;
	/// <summary>
	/// 3000 is where Unity's Transparent render queue begins. The construction queue at 3005 sorts
	/// after it, so materials using it draw after ordinary transparent ones.
	/// </summary>
	public static readonly int TRANSPARENT_RENDER_QUEUE = 3000;
	public static readonly int TRANSPARENT_RENDER_QUEUE_CONSTRUCTION = 3005;
	public static readonly int MIN_SKILL_LEVEL_FOR_GENERAL_ATTRIBUTES = 0;
    public static bool IS_INVOKE_SLIDER_ACTION = true;
    public static bool IS_SHOW_BLACK_CAVETOP = true;
    public static bool IS_MAIN_CONTROL_HOSTILE_NPCS = false;
    public static bool IS_COMBAT_ATTACK = false;


    //constructions
    public const int CONSTRUCTION_STABLE_DEPTH = 4;
	/// <summary>
	/// Computed as 4 * 2 = 8, so this value follows any change to CONSTRUCTION_STABLE_DEPTH.
	/// </summary>
	public const int CONSTRUCTION_RANGE_DEPTH = CONSTRUCTION_STABLE_DEPTH * 2;
	public static bool CONSTRUCTION_MODE_QUAD = true;

	public static bool IS_HIDE_SCIENCEFIELDS = false;
    public static bool IS_IN_TERRAIN_INFO_MENU = false;
    public static bool IS_SHOW_CONSTRUCTIONSYSTEM = false;
    public static bool IS_SHOW_ROOMS = false;
    public static bool IS_SPACE_ACTIVATE_PLAY_MODE = true;
    public static bool IS_STOP_ON_EVENTS_SP = false;

    //items
    public const int ITEM_ID_FLOOR = 30000;
	public const int ITEM_ID_WALL00 = 30200;
	public const int ITEM_ID_WALL01 = 30400;
	public const int ITEM_ID_WALL00WF = 31500;
	public const int ITEM_ID_WALL00CF = 31700;
	public const int ITEM_ID_WALL00DF = 31900;
	public const int ITEM_ID_STAIR00_SFREE = 33000;
	public const int ITEM_ID_STAIR00_SFULL = 33200;
	public const int ITEM_ID_STAIR00_RFULL = 33400;
	public const int ITEM_ID_STAIR00_LFULL = 33600;
	public const int ITEM_ID_ROOF = 34000;
	public const int ITEM_ID_CHIMNEY = 34200;
	public const int ITEM_ID_FENCES = 34400;
	public const int ITEM_ID_POWERCABLE = 29950;

	//measurements
	public const string KWH = "kWh";
	public const string METER = "m";

	//indicators
	public const uint TPNL_ALL = (uint)uint.MaxValue;
	public const uint TPNL_PLAYERS = 1;
	public const uint TPNL_DEFAULT = 2147483648;
	public const uint TPNL_PLAYERMAPMASK = 65535;

	//items
	public const uint ITEM_ISSPECIAL_MASK = 1;

	//temperature
	public static TEMPERATUREMODE TEMPERATURE_MODE = TEMPERATUREMODE.CELSIUS;

    //currency
    public static CURRENCYMODE CURRENCY_MODE = CURRENCYMODE.DOLLAR;

    //artillery
    public static ARTILLERY_VIS ARTILLERY_VISS = ARTILLERY_VIS.THIS;

	//lightningProtectors
	public static LIGHTNINGPROTECTOR_VIS LIGHTNINGPROTECTOR_VISS = LIGHTNINGPROTECTOR_VIS.THIS;

	//sprinklers
	public static SPRINKLER_VIS SPRINKLER_VISS = SPRINKLER_VIS.THIS;

    //autosave
    public static bool AUTO_SAVE_ON_EXIT = true;
    public static AUTOSAVEMODE AUTOSAVE_MODE = AUTOSAVEMODE.HOURS_24;
	
	//toottips
	public static TOOLTIPMODE TOOLTIP_MODE = TOOLTIPMODE.S2;

	//npcs
	public static NPCASSIGNMODE NPCASSIGN_MODE = NPCASSIGNMODE.OFF;

	//powersystem
	public static POWERSYSTEMMODE POWERSYSTEM_MODE = POWERSYSTEMMODE.WHEN_IN_POWER_MODE;

	//mainmenu scaning
	public static EXPLORERMODE EXPLORER_MODE = EXPLORERMODE.ON;

	//technology
	public static TECHSPEEDMODE TECHSPEED_MODE = TECHSPEEDMODE.DEFAULT;

	//transparent mode
	public static TRANSPARENTMODE TRANSPARENT_MODE = TRANSPARENTMODE.OPEN;

	//ui layout: 0 normal, 1 dark
	public static int UI_LAYOUT = 1;

    /// <summary>
    /// Sends the grouped bit pattern from GetIntByteString to Log.Writeln.
    /// </summary>
    public static void PrintIntInByte(uint test) {
        Log.Writeln(GetIntByteString(test));
    }

	/// <summary>
	/// Builds the 32-bit pattern least significant bit first, with " | " between each group of
	/// eight. For example, 5 gives "10100000 | 00000000 | 00000000 | 00000000", because bit 0 and
	/// bit 2 come out first.
	/// </summary>
	public static string GetIntByteString(uint bits) {
		string s = string.Empty;
		for (int i = 0; i < 32; i++) {
			// The i != 0 check keeps a separator from being placed before the first digit. After
			// that, a separator goes in before digits 8, 16 and 24.
			if (i != 0 && i % 8 == 0) {
				s += " | ";
			}
			// Each step tests bit 0 and then shifts right. Because bits is a uint, the shift
			// brings in zeros, and the fixed count of 32 keeps every result at full length even
			// when bits reaches 0 early.
			bool rb = (bits & 1) == 1;
			bits >>= 1;
			s += rb ? "1" : "0";
		}
		return s;
	}

#region Graphicoptions

	/// <summary>
	/// These are the live graphics values. GraphicsQualityContainer repeats each name with the same
	/// defaults, so one preset can hold a complete set of them.
	/// </summary>
	public static int MXAA = 3;
	public static int FXAA = 1;

	public static int SHADOWS_ON = 1;
	public static int SHADOWS_RES = 3;
	public static int SHADOWS_CAS = 2;

	public static int VSYNC = 0;

	public static int TONEMAPPING = 1;
	public static int COLOREXPOSURE = 2;
	public static int COLORGRADING = 1;
	public static int DEPTHOFFIELD = 1;
	public static float DEPTHOFFIELD_VALUE = 0.6f;

	public static int CLOUDS = 1;

	public static float SHADOW_DISTANCE = 180.0f;

	public static float GRASS_VIEW_RANGE = 150.0f;
	public static float PLANT_VIEW_RANGE = 150.0f;

    /// <summary>
    /// Serializable lets Unity serialize the public fields. The defaults match the static fields
    /// above, so a new preset starts equal to the initial live settings.
    /// </summary>
    [System.Serializable]
    public class GraphicsQualityContainer {
        public string Title;
		
        public int MXAA = 3;
        public int FXAA = 1;

        public int SHADOWS_ON = 1;
        public int SHADOWS_RES = 3;
        public int SHADOWS_CAS = 2;

        public int VSYNC = 0;

        public int TONEMAPPING = 1;
        public int COLOREXPOSURE = 2;
        public int COLORGRADING = 1;
        public int DEPTHOFFIELD = 1;
        public float DEPTHOFFIELD_VALUE = 0.6f;

        public int CLOUDS = 1;

        public float SHADOW_DISTANCE = 180.0f;

        public float GRASS_VIEW_RANGE = 150.0f;
        public float PLANT_VIEW_RANGE = 150.0f;
    }

    /// <summary>
    /// The list is empty at class load; nothing in this class adds presets to it.
    /// </summary>
    public static List<GraphicsQualityContainer> GraphicsQualityContainers = new List<GraphicsQualityContainer>();

    /// <summary>
    /// The Channel fields default to an identity layout: R is (1,0,0), G is (0,1,0) and B is
    /// (0,0,1). Saturation and Contrast start at 1, and the shift values start at 0.
    /// </summary>
    [System.Serializable]
    public class GraphicsColorGradiendContainer {
        public string Title;

        public float PostExposure = 0.0f;
        public float Temperature = 0.0f;
        public float Tint = 0.0f;
        public float HueShift = 0.0f;
        public float Saturation = 1.0f;
        public float Contrast = 1.0f;
        public float ChannelRX = 1.0f;
        public float ChannelRY = 0.0f;
        public float ChannelRZ = 0.0f;
        public float ChannelGX = 0.0f;
        public float ChannelGY = 1.0f;
        public float ChannelGZ = 0.0f;
        public float ChannelBX = 0.0f;
        public float ChannelBY = 0.0f;
        public float ChannelBZ = 1.0f;

    }

    [System.Serializable]
    public class GraphicsToneMappingContainer {
        public string Title;

        public float BlackIn = -0.0095f;
        public float WhiteIn = 8.75f;
        public float BlackOut = -0.043f;
        public float WhiteOut = 11.53f;
        public float WhiteLevel = 11.23f;
        public float WhiteClip = 7.27f;
    }

    public static List<GraphicsColorGradiendContainer> GraphicsColorGradiendContainersExposure = new List<GraphicsColorGradiendContainer>();
    public static List<GraphicsColorGradiendContainer> GraphicsColorGradiendContainers = new List<GraphicsColorGradiendContainer>();
    public static List<GraphicsToneMappingContainer> GraphicsToneMappingContainers = new List<GraphicsToneMappingContainer>();

#endregion

#region Controlsoptions

    public static float MOVE_SPEED = 24.5f;
    public static float CAMACTION_ROTATION_SPEED = 30.0f;
    public static float MOUSE_SENSITIVITY_ROTATION = 1.0f;
    public static float MOUSE_SENSITIVITY_ZOOM = 1.0f;

#endregion

#region Audiooptions

    public static float AUDIO_MASTER = 1.0f;
    public static float AUDIO_MUSIC = 1.0f;
    public static float AUDIO_EFFECTS = 1.0f;
    public static float AUDIO_AMBIENT = 0.0f;

	public static float AUDIO_MUSIC_INGAME = 1.0f;

#endregion

#region Informationoptions

	/// <summary>
	/// Each of these enums runs from OFF at 0 upward in declaration order.
	/// </summary>
	public enum CREATURE_HEALTHPANEL_MODE {
		OFF, ALWAYS, WHEN_HURT
	};

	public enum NPC_NAMEPANEL_MODE {
		OFF, ALWAYS, WHEN_WORK
	};

	public enum ICON_SHOWPANEL_MODE {
		OFF, IN_LAYER, ALWAYS
	};

    public enum RELATIONSHIP_ACTIONPENAL_MODE {
        OFF, IMPORTANT, ALL
    };

	public enum MOOD_ACTIONPENAL_MODE {
		OFF, ON
	};

    //healthpanel
    public static CREATURE_HEALTHPANEL_MODE CREATURE_HEALTH_PANEL_MODE = CREATURE_HEALTHPANEL_MODE.WHEN_HURT;

	//namepanel
	public static NPC_NAMEPANEL_MODE NPC_NAME_PANEL_MODE = NPC_NAMEPANEL_MODE.ALWAYS;

	//iconshowpanel
	public static ICON_SHOWPANEL_MODE ICON_SHOW_PANEL_MODE = ICON_SHOWPANEL_MODE.IN_LAYER;

    //actionpanel
    public static RELATIONSHIP_ACTIONPENAL_MODE RELATIONSHIP_ACTION_PENAL_MODE = RELATIONSHIP_ACTIONPENAL_MODE.IMPORTANT;
	public static MOOD_ACTIONPENAL_MODE MOOD_ACTION_PENAL_MODE = MOOD_ACTIONPENAL_MODE.ON;
	/// <summary>
	/// The field is declared before its enum type; C# allows this inside a class.
	/// </summary>
	public static TREE_TRANSPARENT_MODE TREE_TRANSPARENTMODE = TREE_TRANSPARENT_MODE.ON;

	public enum TREE_TRANSPARENT_MODE {
		OFF, ON
	};

	/// <summary>
	/// Returns true when versionThis is greater than or equal to versionCheck. It compares x first,
	/// then y, then z, and stops at the first component that differs. For example, (0,1,3) against
	/// (0,1,0) is true at z, and (0,0,9) against (0,1,0) is false at y. Equal versions also return
	/// true.
	/// </summary>
	public static bool CHECK_VERSION_ABOVE(Vector3Int versionThis, Vector3Int versionCheck) {
		if (versionThis.x < versionCheck.x) {
			return false;
		} else if (versionThis.x > versionCheck.x) {
			return true;
		} else {
			if (versionThis.y < versionCheck.y) {
				return false;
			} else if (versionThis.y > versionCheck.y) {
				return true;
			} else {
				if (versionThis.z < versionCheck.z) {
					return false;
				} else if (versionThis.z > versionCheck.z) {
					return true;
				} else {
					return true;
				}
			}
		}
	}

#endregion

	/// <summary>
	/// Gives "v 0.1.003" for (0,1,3). Only z is zero-padded.
	/// </summary>
	public static string GetVersionStrWithV() {
		return "v " + VERSION.x.ToString() + "." + VERSION.y.ToString() + "." + VERSION.z.ToString("000");
	}

	public static string GetVersionStr() {
		return VERSION.x.ToString() + "." + VERSION.y.ToString() + "." + VERSION.z.ToString("000");
	}

	/// <summary>
	/// Reverses GetVersionStr: "0.1.003" becomes (0,1,3), since int.Parse accepts leading zeros.
	/// Fewer than three parts or a non-numeric part gives (0,0,0), and parts after the third are
	/// ignored. For example, "1.2" and "v 0.1.003" both give (0,0,0). In CHECK_VERSION_ABOVE, that
	/// result is at or below every non-negative version.
	/// </summary>
	public static Vector3Int ConvertVersionStr(string v) {
		string[] strArr = v.Split(new char[] { '.' });
		try {
			return new Vector3Int(int.Parse(strArr[0]), int.Parse(strArr[1]), int.Parse(strArr[2]));
		} catch {
			return new Vector3Int(0,0,0);
		}
	}

	/// <summary>
	/// Takes float components. z uses the "000" format, so 3f prints as "003".
	/// </summary>
	public static string ConvertVersionNum(Vector3 v) {
		return v.x.ToString() + "." + v.y.ToString() + "." + v.z.ToString("000");
	}

	/// <summary>
	/// After the flag is stored, SetGameMode reapplies the dependent debug and console settings.
	/// </summary>
	public static void INIT_GAME_MODE(string mode) {
		IS_GAME_MODE = mode == DEV_MODE ? false : true;
        SetGameMode();
    }

	public static void SET_DEMO(bool isDemo) {
		IS_DEMO_MODE = isDemo;
	}

    /// <summary>
    /// Each DebugSettings flag is set to the negation of IS_GAMEMODE, and the console lock is set
    /// to IS_GAMEMODE itself. So the four debug features are on exactly when the console is
    /// unlocked. Call this again after the mode changes, because the flags are not recomputed
    /// otherwise.
    /// </summary>
    public static void SetGameMode() {
        DebugSettings.IS_INSTANT_BUILD = !IS_GAMEMODE;
        DebugSettings.IS_DAYNIGHTCYCLE_DISABLED = !IS_GAMEMODE;
        DebugSettings.IS_ENABLE_ALL_SCIENCESYSTEM_ITEMS = !IS_GAMEMODE;
        DebugSettings.IS_TREE_RESPAWN_DISABLED = !IS_GAMEMODE;
        MainCommandManager.IS_CONSOLE_LOCKED = IS_GAMEMODE;
    }

	public static string CreateKWHString(string value) {
		return value + KWH;
	}

	public static string CreateMeterString(string value) {
		return value + METER;
	}
	public static string CreateSqaureMeteEnd() {
		return "m²";
	}

	/// <summary>
	/// The int overload relies on string concatenation, so 5 becomes "5m".
	/// </summary>
	public static string CreateMeterString(int value) {
		return value + METER;
	}

	/// <summary>
	/// FAST sets the modifier to 0.85, while DEFAULT and MP both set it to 1.0. The log line reads
	/// the value back from ScienceManager and formats it with up to three decimals, for example
	/// "0.85".
	/// </summary>
	public static void SetTechSpeedMode(TECHSPEEDMODE t) {
		TECHSPEED_MODE = t;
		ScienceManager.SetSPValueModifier((TECHSPEED_MODE == TECHSPEEDMODE.FAST) ? 0.85f : 1.0f);
		Log.Writeln(Log.INFO, "SP VALUE MODIFIER SET: " + ScienceManager.SP_VALUE_MODIFIER.ToString("0.###"));
	}

    /// <summary>
    /// Keeps the first limit characters. For example, ("Bartholomew", 4) gives "Bart". Text at or
    /// under the limit comes back unchanged.
    /// </summary>
    public static string CLAMP_CHARS(string text, int limit) {
        if(text.Length > limit) {
            return text.Substring(0, limit);
        }
        return text;
    }



#region MAX_LIMIT_INPUTSELECT

    //glowal inputfield condition
    public static int MAXCHARLIMIT_FIRSTNAME = 12;
    public static int MAXCHARLIMIT_LASTNAME = 12;
    public static int MAXCHARLIMIT_ZONE = 24;
    public static int MAXCHARLIMIT_COLONYNAME = 24;

#endregion

#region MAX_JOB/SHOW

    public static float MAX_JOBS_SHOW_MODIFIER = 0.75f;
    public static int MAX_JOBS_CUTTREE = 150;
    public static int MAX_JOBS_CUTPLANT = 150;
    public static int MAX_JOBS_MINEBLOCKS = 750;
    public static int MAX_JOBS_HUNTANIMALS = 200;
    public static int MAX_ZONETILES_ITEMS = 200;
    public static int MAX_ZONETILES_PLANTS = 200;
    public static float MAX_ITEMFOUND_SEARCH_SOUROUND = 6.0f;


#endregion

}
