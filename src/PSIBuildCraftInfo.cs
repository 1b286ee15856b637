using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Which item IDs a craft station can craft and dismantle.
/// </summary>
[System.Serializable]
public class PSIBuildCraftInfo
{
    public bool IsOnlySpoilingCreatureAllowed;
    public List<int> ItemIdsToCraft = new List<int>();
    public List<int> ItemIdsToDismantle = new List<int>();
}
