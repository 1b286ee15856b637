using UnityEngine;

/// <summary>
/// One stack in a recipe, a build cost or a harvest: the item ID and how many. Read straight from the json files, so it stays serializable.
/// </summary>
[System.Serializable]
public class PSIItemUnit
{
    public int IDItem;
    public int Count;
}
