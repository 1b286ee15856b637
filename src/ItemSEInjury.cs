using UnityEngine;

/// <summary>
/// An injury from a hit; the damage values come with the hit (PSICombatSEinjuryInfo).
/// </summary>
[System.Serializable]
public class ItemSEInjury : ItemSE
{
}
