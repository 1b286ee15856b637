using System.Collections.Generic;

/// <summary>
/// A quest that starts an event: the item IDs of the events that may be started.
/// </summary>
[System.Serializable]
public class AIQuestInfoTypeTriggerEvent
{
    public List<int> ItemEventIDs = new List<int>();
}
