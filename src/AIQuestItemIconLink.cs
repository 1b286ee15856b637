/// <summary>
/// Ties a quest item lying in the world to its quest (AIQuestController), so the item can show the
/// quest's icon and be found again. The item carries the link's ID in its status; when the item
/// moves into another container the link follows it (ItemContainer), null while it lies in none.
/// </summary>
public class AIQuestItemIconLink
{
    public int ID = -1;

    public AIQuestController AIQuestController;

    public int ItemID;

    public ItemContainer ItemContainer;
}
