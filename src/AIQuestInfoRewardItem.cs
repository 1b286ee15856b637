/// <summary>
/// An item a quest may pay: the item, how many, and the chance it is paid.
/// </summary>
[System.Serializable]
public class AIQuestInfoRewardItem
{
    public int ItemID;
    public int Count;
    public float Probability = 1f;
}
