using UnityEngine;

/// <summary>
/// A plain resource (wood, stone, ammunition...) read from the resource and ammo files. It adds nothing to ItemResource; the type tells it apart.
/// </summary>
[System.Serializable]
public class ItemResourceNormal : ItemResource
{
}
