using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A bed: how well it heals and how comfortable it is, and the bed types (normal, guest,
/// hospital) it can be switched to with the texture shown for each.
/// </summary>
[System.Serializable]
public class PSIBuildBedInfo
{
    public float HealingFactor;
    public int ComfortLevel;
    public List<PSIBedTypeInfo> PSIBedTypeInfos = new List<PSIBedTypeInfo>();

    [System.Serializable]
    public class PSIBedTypeInfo
    {
        public BuildComponentBed.BED_TYPE BedType;
        public Texture2D TextureBedType;
    }
}
