using System;
using UnityEngine;

/// <summary>
/// Who caused an explosion and with which item.
/// </summary>
public struct NTS_ExplosionInfo
{
    public Int32 OwnerID;
    public Int32 ItemID;
}
