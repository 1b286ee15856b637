/// <summary>
/// Which game a card table is set up for: an index into the table's PSICardTableSlots.
/// </summary>
public class CardGameController
{
    public int CurrentCardGameIndex;

    /// <summary>
    /// Chooses the game; an index outside the table's games is not taken.
    /// </summary>
    public void SetCurrentCardGameIndex(int index, int gameCount)
    {
        if (index >= 0 && index < gameCount)
        {
            this.CurrentCardGameIndex = index;
        }
    }
}
