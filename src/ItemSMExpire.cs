using UnityEngine;

/// <summary>
/// A long mood (mainly from status effects) that expires, stacks up to MaxStackCount and may restart when triggered again.
/// </summary>
[System.Serializable]
public class ItemSMExpire : ItemSM
{
    public float TimeExpire;
    public bool IsResetOnTrigger;
    public int MaxStackCount = int.MaxValue;
}
