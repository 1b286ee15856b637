using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Defence bonuses a build component gives, and whether it needs power for them.
/// </summary>
[System.Serializable]
public class PSIBuildDefenceInfo
{
    public bool IsRequirePower;
    public List<NpcAttributeInfo> NpcAttributeInfos = new List<NpcAttributeInfo>();
}
