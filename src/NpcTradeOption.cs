/*
 * Holds one direct-trade item as an ID and a count, copied field for field to and from its save
 * record.
 */
using UnityEngine;

public class NpcTradeOption
{
    public SaveNpcTradeOption Save()
    {
        return new SaveNpcTradeOption()
        {
            ID = this.ID,
            Count = this.Count
        };
    }

    public void Load(SaveNpcTradeOption save)
    {
        this.ID = save.ID;
        this.Count = save.Count;
    }

    public int ID;

    public int Count;
}
