/// <summary>
/// Static network state of this machine: whether it runs the game as server (host or single player)
/// or as client, the own owner id, the player limits, and the flags the load and exit protocols set
/// while a world is created, loaded, running or left.
/// </summary>
public class NTSettings
{
	/// <summary>
	/// The one settings object, for the data that belongs to the settings rather than to the session:
	/// the quick resources every machine reads the same ids from.
	/// </summary>
	public static readonly NTSettings INSTANCE = new NTSettings();

	/// <summary>
	/// Item ids used directly by the game, e.g. the shirt every new colonist wears. No id is set
	/// (-1) until the settings are given one.
	/// </summary>
	public NTS_QuickResources NTS_QuickResources = new NTS_QuickResources { TSH_ID = -1 };

	/// <summary>
	/// What the lobby is gathering players for.
	/// </summary>
	public enum MENU_MODE
	{
		NULL,
		NEW_GAME,
		LOAD_GAME,
	}

	/// <summary>
	/// How this machine takes part in the game. Set by NetworkMainManager when it starts or stops a
	/// host or client.
	/// </summary>
	public enum NETWORK_MODE
	{
		NULL,
		SINGLEPLAYER,
		HOST_DIRECT,
		HOST_STEAM,
		CLIENT_DIRECT,
		CLIENT_STEAM,
	}

	public static NETWORK_MODE NetworkMode = NETWORK_MODE.NULL;

	/// <summary>
	/// Owner id (AIPlayer id) of the player sitting at this machine.
	/// </summary>
	public static int MAIN_OWNER_ID = 0;

	public static MENU_MODE MenuMode = MENU_MODE.NULL;

	public static int MAX_PLAYERS_STEAM = 2;
	public static int MAX_PLAYERS_DIRECT = 2;
	public static int MAX_PLAYERS_LOBBY = 2;

	/// <summary>
	/// Seconds all players must stay ready before the host starts the game.
	/// </summary>
	public static float TIME_CLIENTS_START = 3f;

	/// <summary>
	/// Seconds between two sends of the collected state updates.
	/// </summary>
	public static float STATEUPDATE_COOLDOWN = 0.25f;

	/// <summary>
	/// Player name sent to the others: the Steam name in Steam games, the typed name otherwise.
	/// </summary>
	public static string NT_NAME_STEAM = "Player";
	public static string NT_NAME_DIRECT = "Player";

	/// <summary>
	/// Index into the avatar pictures for direct games; out of range means no avatar.
	/// </summary>
	public static int NT_AVATAR_ID = 0;

	public static bool IS_IN_CONNECTING_MENU = false;
	public static bool IS_NETWORK_BLOCKED_BY_DISCONNECT = false;

	public static bool IS_SCENE_LOADED = false;
	public static bool IS_SCENE_EXIT = false;
	public static bool IS_LOADING_GAME_SERVER = false;
	public static bool IS_LOADING_GAME_CLIENT = false;

	/// <summary>
	/// Set while item containers are spawned during world creation or loading; chunk updates wait.
	/// </summary>
	public static bool IS_LOADING_ITEMS = false;

	/// <summary>
	/// Set while status items are loaded; item slots then accept changes before the scene is loaded.
	/// </summary>
	public static bool IS_LOADING_STATUS_ITEMS = false;

	public static LoadOwnerIDMapperController LoadOwnerIDMapperController = new LoadOwnerIDMapperController();

	/// <summary>
	/// True on the machine that runs the game: a host, or a single player game.
	/// </summary>
	public static bool IsServer()
	{
		return NetworkMode == NETWORK_MODE.SINGLEPLAYER || NetworkMode == NETWORK_MODE.HOST_DIRECT || NetworkMode == NETWORK_MODE.HOST_STEAM;
	}

	public static bool IsClient()
	{
		return NetworkMode == NETWORK_MODE.CLIENT_DIRECT || NetworkMode == NETWORK_MODE.CLIENT_STEAM;
	}

	/// <summary>
	/// True in a single player game; a host waiting alone in its lobby is not one.
	/// </summary>
	public static bool IsSinglePlayer()
	{
		return NetworkMode == NETWORK_MODE.SINGLEPLAYER;
	}

	public static bool IsSteam()
	{
		return NetworkMode == NETWORK_MODE.HOST_STEAM || NetworkMode == NETWORK_MODE.CLIENT_STEAM;
	}

	/// <summary>
	/// True while a server or a client runs: a single player game is its own host.
	/// </summary>
	public static bool IsAnyConnected()
	{
		return NetworkMode != NETWORK_MODE.NULL;
	}

	/// <summary>
	/// Number of players registered on the server, the host's own player included.
	/// </summary>
	public static int CURRENT_CLIENTS()
	{
		return MainManager.NetworkMainManager.NetworkMainServer.NTClientPool.NTClients.Count;
	}

	public static void SetMainOwnerID(int ownerID)
	{
		MAIN_OWNER_ID = ownerID;
	}

	/// <summary>
	/// The owner id in this session for an owner id read from a save.
	/// </summary>
	public static int GetLoadMappedOwnerID(int loadOwnerID)
	{
		return LoadOwnerIDMapperController.GetMappedOwnerID(loadOwnerID);
	}

	/// <summary>
	/// Clears the flags of the loading steps before a new load starts.
	/// </summary>
	public static void ResetLoading()
	{
		IS_LOADING_ITEMS = false;
		IS_LOADING_STATUS_ITEMS = false;
	}
}
