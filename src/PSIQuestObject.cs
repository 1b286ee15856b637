using UnityEngine;

/// <summary>
/// Quest object data. The json block carries no fields yet.
/// </summary>
[System.Serializable]
public class PSIQuestObject
{
}
