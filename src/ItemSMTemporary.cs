using UnityEngine;

/// <summary>
/// A short mood buff run by a timer.
/// </summary>
[System.Serializable]
public class ItemSMTemporary : ItemSM
{
}
