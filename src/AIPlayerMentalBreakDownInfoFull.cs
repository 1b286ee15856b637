using System.Collections.Generic;

/// <summary>
/// A named set of break-down tables, one per AI tech key, registered in
/// AIPlayerManager.AIPlayerMentalBreakDownInfosFull under KeyThis.
/// </summary>
[System.Serializable]
public class AIPlayerMentalBreakDownInfoFull
{
    public string KeyThis = "default";

    public List<AIPlayerMentalBreakDownInfo> AIPlayerMentalBreakDownInfos = new List<AIPlayerMentalBreakDownInfo>();
}
