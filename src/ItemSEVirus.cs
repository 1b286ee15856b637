using UnityEngine;

/// <summary>
/// A virus status effect (the debug command casts to it).
/// </summary>
[System.Serializable]
public class ItemSEVirus : ItemSE
{
}
