/*
 * Defines the grave build kind: all shared build blocks plus its own grave block.
 */
using UnityEngine;

/// <summary>
/// A grave.
/// </summary>
[System.Serializable]
public class ItemBuildComponentGrave : ItemBuildComponent
{
    /// <summary>
    /// Created with the item, so a grave never holds a null block.
    /// </summary>
    [SerializeField]
    public PSIBuildComponentGrave PSIBuildComponentGrave = new PSIBuildComponentGrave();
}
