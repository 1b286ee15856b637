using UnityEngine;

/// <summary>
/// A special resource read from the special items file.
/// </summary>
[System.Serializable]
public class ItemSpecial : ItemResource
{
    [SerializeField]
    public PSIItemSpecial PSIItemSpecial = new PSIItemSpecial();
}
