using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps every party of the world (AIPlayers, keyed by owner ID) as read from the AI player file,
/// with the colour sets, break-down tables and AI tech keys they refer to, and answers how two
/// owners stand to each other. The file data stays for the whole run; a game only adds which
/// players take part (PlayerOwnerIDs), their colony names and researched sciences.
/// </summary>
public static class AIPlayerManager
{
    /// <summary>
    /// How an owner stands to another. MAINPLAYER is the owner himself, DEFAULT means no connection
    /// was given (the world, unknown owners).
    /// </summary>
    public enum DIPLOMACY_TYPE
    {
        DEFAULT,
        MAINPLAYER,
        ALLIED,
        NEUTRAL,
        HOSTILE
    }

    /// <summary>
    /// Key every AI tech check passes.
    /// </summary>
    public const string AITECHKEY_ALL = "all";

    public static Dictionary<int, AIPlayer> AIPlayers = new Dictionary<int, AIPlayer>();

    /// <summary>
    /// The general colour sets by key.
    /// </summary>
    public static Dictionary<string, AIPlayerGeneralColorContainer> MCS = new Dictionary<string, AIPlayerGeneralColorContainer>();

    public static Dictionary<string, AIPlayerMentalBreakDownInfoFull> AIPlayerMentalBreakDownInfosFull = new Dictionary<string, AIPlayerMentalBreakDownInfoFull>();

    public static Dictionary<string, AIPlayerTechKey> AITechKeys = new Dictionary<string, AIPlayerTechKey>();

    /// <summary>
    /// Owner IDs of the human players taking part in the current game, in owner ID order.
    /// </summary>
    public static List<int> PlayerOwnerIDs = new List<int>();

    // ---------------------------------------------------------------- loading

    public static void AddAIPlayerFromItemLoader(AIPlayer aiPlayer)
    {
        AIPlayers[aiPlayer.OwnerID] = aiPlayer;
    }

    public static void AddAIPlayerGeneralColorContainerFromItemLoader(AIPlayerGeneralColorContainer container)
    {
        MCS[container.Key] = container;
    }

    public static void LoadFromItemLoader(AIPlayerMentalBreakDownInfoFull info)
    {
        AIPlayerMentalBreakDownInfosFull[info.KeyThis] = info;
    }

    public static void LoadAIPlayerTechKey(AIPlayerTechKey techKey)
    {
        AITechKeys[techKey.Key] = techKey;
    }

    /// <summary>
    /// Stops loading when a file names a tech key that was never defined; info tells where it came
    /// from.
    /// </summary>
    public static void CheckAITechKeyExisting(List<string> keys, string info)
    {
        foreach (string key in keys)
        {
            if (key != AITECHKEY_ALL && !AITechKeys.ContainsKey(key))
            {
                throw new Exception("AITechKey not found: " + key + " (" + info + ")");
            }
        }
    }

    // ---------------------------------------------------------------- game

    /// <summary>
    /// Picks the human players of the new or loaded game: the player slots in owner ID order, as
    /// many as players take part (one in single player, the connected ones on a server). The main
    /// owner always takes part.
    /// </summary>
    public static void RegisterPlayers()
    {
        PlayerOwnerIDs.Clear();

        List<int> slots = new List<int>();
        foreach (KeyValuePair<int, AIPlayer> pair in AIPlayers)
        {
            if (pair.Value.IsPlayer)
            {
                slots.Add(pair.Key);
            }
        }
        slots.Sort();

        int count = slots.Count;
        if (NTSettings.IsSinglePlayer())
        {
            count = 1;
        }
        else if (NTSettings.IsServer())
        {
            count = Mathf.Clamp(NTSettings.CURRENT_CLIENTS(), 1, slots.Count);
        }

        if (slots.Contains(NTSettings.MAIN_OWNER_ID))
        {
            PlayerOwnerIDs.Add(NTSettings.MAIN_OWNER_ID);
        }

        foreach (int ownerID in slots)
        {
            if (PlayerOwnerIDs.Count >= count)
            {
                break;
            }

            if (!PlayerOwnerIDs.Contains(ownerID))
            {
                PlayerOwnerIDs.Add(ownerID);
            }
        }

        PlayerOwnerIDs.Sort();
    }

    public static void ReInitAfterNewGame()
    {
        foreach (KeyValuePair<int, AIPlayer> pair in AIPlayers)
        {
            pair.Value.ReInitGame();
        }

        if (PlayerOwnerIDs.Count == 0)
        {
            RegisterPlayers();
        }
    }

    /// <summary>
    /// A loaded game brings its own colony names and sciences; only the players are made sure of.
    /// </summary>
    public static void ReInitAfterLoad()
    {
        if (PlayerOwnerIDs.Count == 0)
        {
            RegisterPlayers();
        }
    }

    /// <summary>
    /// Forgets the game; the file data stays for the next one.
    /// </summary>
    public static void DestroyAll()
    {
        PlayerOwnerIDs.Clear();
        AIPlayerStateManager.DestroyAll();

        foreach (KeyValuePair<int, AIPlayer> pair in AIPlayers)
        {
            pair.Value.ReInitGame();
        }
    }

    /// <summary>
    /// The main player names his colony: set here and sent to the others as a state update.
    /// </summary>
    public static void SendSetColonyName(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return;
        }
        NTS_StateUpdateChangeName nts = new NTS_StateUpdateChangeName
        {
            NTIdentityID = -1 - NTSettings.MAIN_OWNER_ID,
            FirstName = name,
            Type = (byte)NTS_StateUpdateChangeName.TYPE.COLONYNAME,
        };
        TrySetColonyNameFromNTS(nts, NTSettings.MAIN_OWNER_ID);
        MainManager.NetworkMainManager.NetworkStateUpdateManager.NTStateUpdateContollerChangeName.AddStateUpdate(nts.NTIdentityID, nts);
    }

    /// <summary>
    /// A colony rename from another peer; other renames are for npcs and zones.
    /// </summary>
    public static void TrySetColonyNameFromNTS(NTS_StateUpdateChangeName nts, int ownerID)
    {
        if (nts.Type != (byte)NTS_StateUpdateChangeName.TYPE.COLONYNAME)
        {
            return;
        }

        AIPlayer aiPlayer = GetAIPlayer(ownerID);
        if (aiPlayer == null)
        {
            return;
        }

        string name = nts.FirstName ?? string.Empty;
        if (name.Length > Settings.MAXCHARLIMIT_COLONYNAME)
        {
            name = name.Substring(0, Settings.MAXCHARLIMIT_COLONYNAME);
        }

        aiPlayer.ColonyName = name;
    }

    /// <summary>
    /// To be called when a player finished researching a science, so the AI tech keys follow his
    /// progress.
    /// </summary>
    public static void OnScienceResearched(int ownerID, int techID)
    {
        AIPlayer aiPlayer = GetAIPlayer(ownerID);
        if (aiPlayer != null)
        {
            aiPlayer.ResearchedTechIDs.Add(techID);
        }
    }

    // ---------------------------------------------------------------- lookups

    /// <summary>
    /// Null for an owner ID no player has.
    /// </summary>
    public static AIPlayer GetAIPlayer(int ownerID)
    {
        AIPlayer aiPlayer;
        return AIPlayers.TryGetValue(ownerID, out aiPlayer) ? aiPlayer : null;
    }

    /// <summary>
    /// A new list each call, so callers may sort and edit it.
    /// </summary>
    public static List<int> GetAllAIPlayerIDs()
    {
        return new List<int>(AIPlayers.Keys);
    }

    /// <summary>
    /// Human players in the current game, at least one.
    /// </summary>
    public static int GetAIPlayerPlayersCount()
    {
        return Mathf.Max(1, PlayerOwnerIDs.Count);
    }

    public static bool IsPlayer(int ownerID)
    {
        AIPlayer aiPlayer = GetAIPlayer(ownerID);
        return aiPlayer != null && aiPlayer.IsPlayer;
    }

    /// <summary>
    /// The owner's look; owners without a player fall back to the first player's.
    /// </summary>
    public static AIPlayerMaterialContainer GetGeneralMaterials(int ownerID)
    {
        AIPlayer aiPlayer = GetAIPlayer(ownerID);
        if (aiPlayer == null)
        {
            aiPlayer = GetAIPlayer(NTSettings.MAIN_OWNER_ID);
        }

        return aiPlayer == null ? new AIPlayerMaterialContainer() : aiPlayer.AIPlayerMaterialContainer;
    }

    // ---------------------------------------------------------------- AI tech

    /// <summary>
    /// True when the player has researched every science of the key; "all" always passes, an
    /// unknown key never does.
    /// </summary>
    public static bool IsAITechKeyValid(AIPlayer aiPlayer, string key)
    {
        if (key == AITECHKEY_ALL)
        {
            return true;
        }

        AIPlayerTechKey techKey;
        if (key == null || !AITechKeys.TryGetValue(key, out techKey))
        {
            return false;
        }

        foreach (int techID in techKey.TechIDs)
        {
            if (aiPlayer == null || !aiPlayer.ResearchedTechIDs.Contains(techID))
            {
                return false;
            }
        }

        return true;
    }

    public static bool IsAITechKeyValid(int ownerID, string key)
    {
        return IsAITechKeyValid(GetAIPlayer(ownerID), key);
    }

    /// <summary>
    /// True when any of the keys is reached; an empty list sets no condition.
    /// </summary>
    public static bool IsAITechKeyValid(AIPlayer aiPlayer, List<string> keys)
    {
        if (keys == null || keys.Count == 0)
        {
            return true;
        }

        foreach (string key in keys)
        {
            if (IsAITechKeyValid(aiPlayer, key))
            {
                return true;
            }
        }

        return false;
    }

    // ---------------------------------------------------------------- diplomacy

    public static DIPLOMACY_TYPE GetDiplomacyType(int ownerIDThis, int ownerIDOther)
    {
        if (ownerIDThis == ownerIDOther)
        {
            return DIPLOMACY_TYPE.MAINPLAYER;
        }

        return GetDiplomacyType(GetAIPlayer(ownerIDThis), GetAIPlayer(ownerIDOther));
    }

    public static DIPLOMACY_TYPE GetDiplomacyType(AIPlayer aiPlayerThis, AIPlayer aiPlayerOther)
    {
        if (aiPlayerThis == null || aiPlayerOther == null)
        {
            return DIPLOMACY_TYPE.DEFAULT;
        }

        if (aiPlayerThis == aiPlayerOther)
        {
            return DIPLOMACY_TYPE.MAINPLAYER;
        }

        return aiPlayerThis.AIPlayerDiplomacyInfo.GetDiplomacyType(aiPlayerOther.DiplomacyID);
    }

    public static bool IsOwnerConnectionHostile(int ownerID0, int ownerID1)
    {
        return GetDiplomacyType(ownerID0, ownerID1) == DIPLOMACY_TYPE.HOSTILE;
    }

    public static bool IsOwnerConnectionHostile(AIPlayer aiPlayer0, AIPlayer aiPlayer1)
    {
        return GetDiplomacyType(aiPlayer0, aiPlayer1) == DIPLOMACY_TYPE.HOSTILE;
    }

    public static bool IsOwnerConnectionNeutral(int ownerID0, int ownerID1)
    {
        return GetDiplomacyType(ownerID0, ownerID1) == DIPLOMACY_TYPE.NEUTRAL;
    }

    public static bool IsOwnerConnectionDefault(int ownerID0, int ownerID1)
    {
        return GetDiplomacyType(ownerID0, ownerID1) == DIPLOMACY_TYPE.DEFAULT;
    }

    /// <summary>
    /// An owner may tear down his own components and those of hostile or unconnected owners.
    /// </summary>
    public static bool IsBuildComponentDestroyAllowed(int ownerIDBuildComponent, int ownerIDActor)
    {
        DIPLOMACY_TYPE type = GetDiplomacyType(ownerIDActor, ownerIDBuildComponent);
        return type == DIPLOMACY_TYPE.MAINPLAYER || type == DIPLOMACY_TYPE.HOSTILE || type == DIPLOMACY_TYPE.DEFAULT;
    }

    /// <summary>
    /// Items of another owner may be taken over when he is hostile or unconnected; allies' and
    /// neutrals' items stay theirs, and own items need no take-over.
    /// </summary>
    public static bool IsItemOvertakeAllowed(int ownerID0, int ownerID1)
    {
        DIPLOMACY_TYPE type = GetDiplomacyType(ownerID0, ownerID1);
        return type == DIPLOMACY_TYPE.HOSTILE || type == DIPLOMACY_TYPE.DEFAULT;
    }

    public static string GetMsgDiplomacyType(DIPLOMACY_TYPE type)
    {
        return LanguageManager.GetEntry("ui_ingame_diplomacy_" + type.ToString().ToLower());
    }

    public static Color GetColorDiplomacyType(DIPLOMACY_TYPE type)
    {
        switch (type)
        {
            case DIPLOMACY_TYPE.MAINPLAYER:
                return new Color(0.55f, 0.8f, 1f, 1f);
            case DIPLOMACY_TYPE.ALLIED:
                return new Color(0.35f, 0.85f, 0.35f, 1f);
            case DIPLOMACY_TYPE.NEUTRAL:
                return new Color(0.95f, 0.85f, 0.3f, 1f);
            case DIPLOMACY_TYPE.HOSTILE:
                return new Color(0.9f, 0.25f, 0.2f, 1f);
            default:
                return new Color(0.75f, 0.75f, 0.75f, 1f);
        }
    }

    /// <summary>
    /// The diplomacy text in its colour, between prefix and suffix, e.g. "[hostile]".
    /// </summary>
    public static string GetColoredMsgDiplomacy(DIPLOMACY_TYPE type, string prefix, string suffix)
    {
        return "<color=#" + ColorUtility.ToHtmlStringRGBA(GetColorDiplomacyType(type)) + ">" + prefix + GetMsgDiplomacyType(type) + suffix + "</color>";
    }

    /// <summary>
    /// The other player's name with how this player stands to him, e.g. "Raiders [hostile]".
    /// </summary>
    public static string GetDiplomacyTypeWithOtherPlayerName(AIPlayer aiPlayerThis, AIPlayer aiPlayerOther)
    {
        if (aiPlayerOther == null)
        {
            return GetColoredMsgDiplomacy(DIPLOMACY_TYPE.DEFAULT, "[", "]");
        }

        return aiPlayerOther.Title + " " + GetColoredMsgDiplomacy(GetDiplomacyType(aiPlayerThis, aiPlayerOther), "[", "]");
    }
}
