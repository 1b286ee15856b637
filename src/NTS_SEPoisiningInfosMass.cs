using System;
using UnityEngine;

/// <summary>
/// Poisoning of many objects at once by one item.
/// </summary>
public struct NTS_SEPoisiningInfosMass
{
    public Int64 TimeStamp;
    public Int32 ItemID;
    public Int32 DamageDealer;
    public NTS_SEPoisiningInfoMassSingle[] NTS_SEPoisiningInfoMassSingles;
}
