using UnityEngine;

/// <summary>
/// The item used as money in trade (ItemDataBase.GetItemCurrency).
/// </summary>
[System.Serializable]
public class ItemCurrency : ItemResource
{
    [SerializeField]
    public PSICurrency PSICurrency = new PSICurrency();
}
