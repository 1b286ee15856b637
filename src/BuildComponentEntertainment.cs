using System;

/// <summary>
/// Entertainment component (a card table, a game). A card table keeps which of its games is set
/// up in its CardGameController.
/// </summary>
public class BuildComponentEntertainment : BuildComponent
{
    /// <summary>
    /// DEFAULT is what an omitted json key stands for.
    /// </summary>
    public enum ENTERTAINMENT_TYPE { DEFAULT, CARD_TABLE, GAME, MUSIC, SPORT }

    public CardGameController CardGameController = new CardGameController();

    /// <summary>
    /// The key is matched after upper-casing. A null or unknown key gives DEFAULT.
    /// </summary>
    public static ENTERTAINMENT_TYPE GetEntertainmentTypeOfKey(string key)
    {
        try
        {
            return (ENTERTAINMENT_TYPE)Enum.Parse(typeof(ENTERTAINMENT_TYPE), key.ToUpper());
        }
        catch
        {
            return ENTERTAINMENT_TYPE.DEFAULT;
        }
    }

    /// <summary>
    /// After a move the table keeps the game the old one was set up for.
    /// </summary>
    public void InitFromMove(int cardGameIndex)
    {
        ItemBuildComponentEntertainment item = this.ItemBuildComponent as ItemBuildComponentEntertainment;
        int gameCount = item == null ? 0 : item.PSIBuildEntertainmentInfo.PSICardTableSlots.Count;
        this.CardGameController.SetCurrentCardGameIndex(cardGameIndex, gameCount);
        PlayerBuildComponentController.TryReInitBuildComponent(this);
    }
}
