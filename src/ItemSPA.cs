using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A science panel (one page of the technology tree), found by its string ID, with its size and
/// sections.
/// </summary>
[System.Serializable]
public class ItemSPA
{
    public string ID;
    public string Title;
    public Vector2Int Dimension;
    public List<ItemSPASection> ItemSPASections = new List<ItemSPASection>();
}
