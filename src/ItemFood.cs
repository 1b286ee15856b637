using UnityEngine;

/// <summary>
/// Food: its food type, whether it is raw and what it cooks into.
/// </summary>
[System.Serializable]
public class ItemFood : ItemConsumable
{
    [SerializeField]
    public PSIFood PSIFood = new PSIFood();
}
