using UnityEngine;

/// <summary>
/// A mineral deposit kind in the ground. It is not an Item: ItemLoader copies every field itself
/// and registers it with ItemDataBase.LoadItemMineralResourceInDataBase.
/// </summary>
[System.Serializable]
public class ItemMineralResource
{
    public int ID;
    public string Title;
    public Sprite Sprite;
    public TerrainMineralResourceManager.MINERAL_RESOURCE_TYPE Type;
    public float Probability;
    public int ItemIDGet;
    public int ItemCountGet;
    public float ItemTimeGet;
    public int ItemCountPickUpInit;
    public Vector2 DespositModifier;
}
