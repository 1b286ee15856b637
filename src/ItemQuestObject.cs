using UnityEngine;

/// <summary>
/// An item that exists for quests.
/// </summary>
[System.Serializable]
public class ItemQuestObject : ItemResource
{
    [SerializeField]
    public PSIQuestObject PSIQuestObject = new PSIQuestObject();
}
