using UnityEngine;

/// <summary>
/// The tech and build component a test launch needs.
/// </summary>
[System.Serializable]
public class PSIBuildSpaceProgramTestPrepareInfo
{
    public int RelatedBuildComponentID = 1;
    public int RelatedTechID = 1;
}
