using System.Collections.Generic;

/// <summary>
/// A quest to bring a creature corpse: the creature item IDs that count.
/// </summary>
[System.Serializable]
public class AIQuestInfoTypeGiveCreatureCorpse
{
    public List<int> AllowedCreatures = new List<int>();
}
