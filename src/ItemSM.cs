using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A mood (SM) kind: ID, title and message (with their keys), its value, the span it moves in and the values per stage.
/// </summary>
[System.Serializable]
public class ItemSM
{
    public int ID;
    public string Title;
    public string TitleKey;
    public string Description;
    public string DescriptionKey;
    public int MoodValue;
    public Vector2Int MoodSpan;
    public List<int> MoodValues = new List<int>();
}
