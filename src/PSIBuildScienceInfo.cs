using UnityEngine;

/// <summary>
/// The science point type a science station produces.
/// </summary>
[System.Serializable]
public class PSIBuildScienceInfo
{
    public int ScienceTypeID;
}
