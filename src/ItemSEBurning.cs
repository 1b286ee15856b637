using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Burning: titles per side (right, bottom, left), shock and immobilized time ranges, the value under which it immobilizes, and how fast it recovers.
/// </summary>
[System.Serializable]
public class ItemSEBurning : ItemSE
{
    public List<string> Titles = new List<string>();
    public Vector2 ShockTime;
    public Vector2 ImmobilizedTime;
    public float ImmobilizedWhenUnder;
    public float RecoverFactor = 0.5f;
}
