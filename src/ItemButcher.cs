using UnityEngine;

/// <summary>
/// An item that is butchered (carcass parts).
/// </summary>
[System.Serializable]
public class ItemButcher : ItemResource
{
    [SerializeField]
    public PSIButcher PSIButcher = new PSIButcher();
}
