/// <summary>
/// An item a deliver quest may ask for: the item, how many, and the chance it is picked.
/// </summary>
[System.Serializable]
public class AIQuestInfoTypeItem
{
    public int ItemID;
    public int Count;
    public float Probability = 1f;
}
