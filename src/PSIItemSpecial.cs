using UnityEngine;

/// <summary>
/// Special item data. The json block carries no fields yet.
/// </summary>
[System.Serializable]
public class PSIItemSpecial
{
}
