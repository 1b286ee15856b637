using UnityEngine;

/// <summary>
/// Data block of a wall build component item (ItemBuildComponentWall). The wall settings
/// themselves live in the BuildComponentWall and its BuildWallInfoSingle; no caller reads
/// a field of this block yet, so it only carries the serialized slot.
/// </summary>
[System.Serializable]
public class PropertyStructItemBuildComponentWall
{
}
