using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A status effect that changes the creature's attributes while it lasts.
/// </summary>
[System.Serializable]
public class ItemSESpecial : ItemSE
{
    public List<NpcAttributeInfo> NpcAttributeInfos = new List<NpcAttributeInfo>();
}
