using UnityEngine;

/// <summary>
/// An item that can lie in a container, be carried, crafted, dismantled, burned or decay.
/// ItemLoader.LoadJsonItemResource fills these blocks for every resource kind.
/// </summary>
[System.Serializable]
public class ItemResource : Item
{
    [SerializeField]
    public PSIResource PSIResource = new PSIResource();
    [SerializeField]
    public PSIResourceSecond PSIResourceSecond = new PSIResourceSecond();
    [SerializeField]
    public PSIDecay PSIDecay = new PSIDecay();
    [SerializeField]
    public PSICraft PSICraft = new PSICraft();
    [SerializeField]
    public PSIDismantle PSIDismantle = new PSIDismantle();
    [SerializeField]
    public PSIResourceBurn PSIResourceBurn = new PSIResourceBurn();
    [SerializeField]
    public PSIRadiationSource PSIRadiationSource = new PSIRadiationSource();

    /// <summary>
    /// Currency items are counted as money (shown through AITradeManager.ConvertToCurrencyString).
    /// </summary>
    public bool IsCurrency()
    {
        return this is ItemCurrency;
    }
}
