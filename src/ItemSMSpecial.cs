using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A mood with a unique side effect: a title per stage and how long it lasts.
/// </summary>
[System.Serializable]
public class ItemSMSpecial : ItemSM
{
    public List<string> Titles = new List<string>();
    public float TimeExpire;
}
