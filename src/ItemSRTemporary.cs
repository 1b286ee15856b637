using UnityEngine;

/// <summary>
/// A short relationship buff run by a timer.
/// </summary>
[System.Serializable]
public class ItemSRTemporary : ItemSR
{
}
