using System;
using System.Collections.Generic;

/// <summary>
/// How one player stands to the others (allied, neutral, hostile...), keyed by the other player's
/// DiplomacyID. Filled from the connections of the AI player file.
/// </summary>
public class AIPlayerDiplomacyInfo
{
    public Dictionary<int, AIPlayerManager.DIPLOMACY_TYPE> DiplomacyTypes = new Dictionary<int, AIPlayerManager.DIPLOMACY_TYPE>();

    /// <summary>
    /// Takes the connections whose MyID is the player's DiplomacyID; IDs and DiplomacyTypes are read
    /// pairwise. A type name that does not parse counts as DEFAULT.
    /// </summary>
    public void AddDiplomacyInfo(AIPlayer aiPlayer, List<ItemLoader.JsonAIPlayers.JsonAIPlayerDiplomacyConnection> connections)
    {
        foreach (ItemLoader.JsonAIPlayers.JsonAIPlayerDiplomacyConnection connection in connections)
        {
            if (connection.MyID != aiPlayer.DiplomacyID)
            {
                continue;
            }

            int count = Math.Min(connection.IDs.Count, connection.DiplomacyTypes.Count);
            for (int i = 0; i < count; i++)
            {
                DiplomacyTypes[connection.IDs[i]] = GetTypeOfKey(connection.DiplomacyTypes[i]);
            }
        }
    }

    public static AIPlayerManager.DIPLOMACY_TYPE GetTypeOfKey(string key)
    {
        AIPlayerManager.DIPLOMACY_TYPE type;
        if (key != null && Enum.TryParse(key.ToUpper(), out type))
        {
            return type;
        }

        return AIPlayerManager.DIPLOMACY_TYPE.DEFAULT;
    }

    /// <summary>
    /// DEFAULT when no connection to that player was given.
    /// </summary>
    public AIPlayerManager.DIPLOMACY_TYPE GetDiplomacyType(int diplomacyIDOther)
    {
        AIPlayerManager.DIPLOMACY_TYPE type;
        return DiplomacyTypes.TryGetValue(diplomacyIDOther, out type) ? type : AIPlayerManager.DIPLOMACY_TYPE.DEFAULT;
    }
}
