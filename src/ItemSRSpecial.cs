using UnityEngine;

/// <summary>
/// A relationship with a unique side effect, and which action traits it shows.
/// </summary>
[System.Serializable]
public class ItemSRSpecial : ItemSR
{
    public bool IsShowAction0Trait;
    public bool IsShowAction1Trait;
}
