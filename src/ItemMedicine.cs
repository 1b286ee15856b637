using UnityEngine;

/// <summary>
/// Medicine used by the medicate job.
/// </summary>
[System.Serializable]
public class ItemMedicine : ItemResource
{
    [SerializeField]
    public PSIMedicine PSIMedicine = new PSIMedicine();
}
