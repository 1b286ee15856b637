using UnityEngine;

/// <summary>
/// A tool prefab a creature holds while working (axe, pickaxe...), found by its key.
/// Registered with ItemDataBase.LoadItemCTInDataBase.
/// </summary>
[System.Serializable]
public class ItemCTool
{
    public string Key;
    public GameObject PrefabTool;
}
