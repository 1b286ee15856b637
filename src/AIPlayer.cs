using System.Collections.Generic;

/// <summary>
/// One party of the world: a human player (IsPlayer) or an AI faction (traders, raiders, wanderers,
/// the wild animals...), keyed by OwnerID, the owner ID every object of it carries. Read from the AI
/// player file and registered in AIPlayerManager.
/// </summary>
public class AIPlayer
{
    public string Title;

    /// <summary>
    /// Language key of the colony name used until the player names his colony.
    /// </summary>
    public string DefaultColonyName = "default_title_colonyname";

    /// <summary>
    /// The name the player gave his colony; empty while the default is used.
    /// </summary>
    public string ColonyName = string.Empty;

    /// <summary>
    /// Position of the player in the diplomacy tables and lists.
    /// </summary>
    public int DiplomacyID;

    public int OwnerID;

    public bool IsPlayer;

    /// <summary>
    /// AI faction that sends npcs (traders, raiders) rather than animals.
    /// </summary>
    public bool IsNpcPlayer;

    public AIPlayerClothesColors AIPlayerClothesColors = new AIPlayerClothesColors();

    public AIPlayerMaterialContainer AIPlayerMaterialContainer = new AIPlayerMaterialContainer();

    public AIPlayerDiplomacyInfo AIPlayerDiplomacyInfo = new AIPlayerDiplomacyInfo();

    public AIPlayerMentalBreakDownInfoKS AIPlayerMentalBreakDownInfoKS = new AIPlayerMentalBreakDownInfoKS();

    public AIPlayerSettings AIPlayerSettings = new AIPlayerSettings();

    /// <summary>
    /// Sciences this player has researched, which decide the AI tech keys he has reached.
    /// </summary>
    public HashSet<int> ResearchedTechIDs = new HashSet<int>();

    /// <summary>
    /// The path layer this player's creatures walk on, compared with the nodes' masks (doors):
    /// a human player has his own bit in the player map mask (the first player's bit is
    /// Settings.TPNL_PLAYERS), every AI faction and the animals share TPNL_DEFAULT.
    /// </summary>
    public uint TPNL
    {
        get
        {
            if (IsPlayer && OwnerID >= 0 && OwnerID < 16)
            {
                return (Settings.TPNL_PLAYERS << OwnerID) & Settings.TPNL_PLAYERMAPMASK;
            }

            return Settings.TPNL_DEFAULT;
        }
    }

    /// <summary>
    /// The colony name to show: the one the player gave, else the default name's text.
    /// </summary>
    public string GetColonyName()
    {
        if (!string.IsNullOrEmpty(ColonyName))
        {
            return ColonyName;
        }

        return LanguageManager.GetEntry(DefaultColonyName);
    }

    /// <summary>
    /// Clears what a game added (researched sciences, given colony name, last view settings); the
    /// values from the file stay.
    /// </summary>
    public void ReInitGame()
    {
        ResearchedTechIDs.Clear();
        ColonyName = string.Empty;
        AIPlayerSettings = new AIPlayerSettings();
    }
}
