using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The moods (SM IDs) a status effect causes while its value is inside Range.
/// </summary>
[System.Serializable]
public class ItemSEMoodInfluenceInfo
{
    public Vector2 Range = new Vector2(0f, 1f);
    public List<int> SMIDs = new List<int>();
}
