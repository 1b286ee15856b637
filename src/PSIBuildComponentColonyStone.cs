using UnityEngine;

/// <summary>
/// How many colonists the colony stone requires.
/// </summary>
[System.Serializable]
public class PSIBuildComponentColonyStone
{
    public int MinColonistRequired = 1;
}
