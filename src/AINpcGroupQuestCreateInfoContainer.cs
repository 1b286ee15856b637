using System.Collections.Generic;

/// <summary>
/// The quest offers of one kind of npc group, one entry per AI tech stage, registered in
/// AINpcCreateManager under KeyThis. The entry of the highest stage the player reached is used.
/// </summary>
[System.Serializable]
public class AINpcGroupQuestCreateInfoContainer
{
    public string KeyThis;

    public List<AINpcGroupQuestCreateInfo> AINpcGroupQuestCreateInfos = new List<AINpcGroupQuestCreateInfo>();
}
