using UnityEngine;

/// <summary>
/// Currency data. The json block carries no fields yet; the type marks the item as money.
/// </summary>
[System.Serializable]
public class PSICurrency
{
}
