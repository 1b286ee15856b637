using UnityEngine;

/// <summary>
/// How many colonists a nest requires.
/// </summary>
[System.Serializable]
public class PSIBuildComponentNest
{
    public int MinColonistRequired = 1;
}
