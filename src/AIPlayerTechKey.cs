using System.Collections.Generic;

/// <summary>
/// A named tech stage of the AI (e.g. "start"): it is reached by a player once every science in
/// TechIDs is researched by him. An empty list is reached from the start.
/// </summary>
[System.Serializable]
public class AIPlayerTechKey
{
    public string Key;

    public List<int> TechIDs = new List<int>();
}
