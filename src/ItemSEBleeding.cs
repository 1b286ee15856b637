using UnityEngine;

/// <summary>
/// Bleeding, and how fast it recovers.
/// </summary>
[System.Serializable]
public class ItemSEBleeding : ItemSE
{
    public float RecoverFactor = 0.5f;
}
