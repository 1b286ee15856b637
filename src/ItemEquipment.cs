using UnityEngine;

/// <summary>
/// An item a creature can equip: equipment type, prefabs, defence and attributes, plus its value for AI players.
/// </summary>
[System.Serializable]
public class ItemEquipment : ItemResource
{
    [SerializeField]
    public PSIEquipment PSIEquipment = new PSIEquipment();
    [SerializeField]
    public PSIAIPlayerEquipment PSIAIPlayerEquipment = new PSIAIPlayerEquipment();
}
