using UnityEngine;

/// <summary>
/// An item a creature consumes (food, substances): consume time and value, and the job icons.
/// </summary>
[System.Serializable]
public class ItemConsumable : ItemResource
{
    [SerializeField]
    public PSIConsume PSIConsume = new PSIConsume();
    [SerializeField]
    public PSIJobIconInfo PSIJobIconInfo = new PSIJobIconInfo();
}
