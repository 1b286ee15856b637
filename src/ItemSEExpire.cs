using UnityEngine;

/// <summary>
/// A status effect that wears off: the longest recover time, the largest value and the most damage it deals.
/// </summary>
[System.Serializable]
public class ItemSEExpire : ItemSE
{
    public float MaxTimeRecover;
    public float MaxValue;
    public float MaxDamage;
}
