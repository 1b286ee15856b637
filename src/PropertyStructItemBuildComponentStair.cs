using UnityEngine;

/// <summary>
/// Data block of a stair build component item (ItemBuildComponentStair). No caller reads a
/// field of this block yet, so it only carries the serialized slot.
/// </summary>
[System.Serializable]
public class PropertyStructItemBuildComponentStair
{
}
