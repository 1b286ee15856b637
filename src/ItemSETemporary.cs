using UnityEngine;

/// <summary>
/// A status effect that stays until removed (read from the "permanent" list).
/// </summary>
[System.Serializable]
public class ItemSETemporary : ItemSE
{
}
