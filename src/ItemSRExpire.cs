using UnityEngine;

/// <summary>
/// A relationship that expires, stacks up to MaxStackCount and may restart when triggered again.
/// </summary>
[System.Serializable]
public class ItemSRExpire : ItemSR
{
    public bool IsResetOnTrigger;
    public float TimeExpire = 360f;
    public int MaxStackCount = int.MaxValue;
}
