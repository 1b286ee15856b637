using UnityEngine;

/// <summary>
/// Where the colonist starts and what it wears at the start (the part of NpcInitInfo that
/// NpcInitInfo.Save, Load and the network copy NTS_NpcInitInfo carry besides the body and skills).
/// </summary>
public partial class NpcInitInfo
{
    /// <summary>
    /// Top middle of the block the colonist is created on; NpcManager sets it before creation.
    /// </summary>
    [SerializeField]
    public Vector3 StartPosition;

    [SerializeField]
    public NpcClothesSetInitInfo NpcClothesSetInitInfo = new NpcClothesSetInitInfo();
}
