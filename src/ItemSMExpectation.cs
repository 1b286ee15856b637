using UnityEngine;

/// <summary>
/// A mood from expectations (relationships, status, wealth...).
/// </summary>
[System.Serializable]
public class ItemSMExpectation : ItemSM
{
}
