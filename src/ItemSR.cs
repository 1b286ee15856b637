using UnityEngine;

/// <summary>
/// A relationship (SR) kind: ID, title, description and the relationship value it adds.
/// </summary>
[System.Serializable]
public class ItemSR
{
    public int ID;
    public string Title;
    public string Description;
    public int RSValue = 1;
}
