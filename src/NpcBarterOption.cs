/*
 * Holds one barter offer as an ID, a remaining count and an action value, and copies all three to
 * and from its save record.
 */
using System;
using UnityEngine;

public class NpcBarterOption
{
    public SaveNpcBarterOption Save()
    {
        return new SaveNpcBarterOption
        {
            ID = this.ID,
            Count = this.Count,
            ActionValue = this.ActionValue
        };
    }

    public void Load(SaveNpcBarterOption save)
    {
        this.ID = save.ID;
        this.Count = save.Count;
        this.ActionValue = save.ActionValue;
    }

    public int ID;

    public int Count;
	
	public int ActionValue;
}
