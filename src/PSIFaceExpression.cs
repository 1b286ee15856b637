using UnityEngine;

/// <summary>
/// The face set shown for a status effect and its priority against other effects.
/// </summary>
[System.Serializable]
public class PSIFaceExpression
{
    public NpcCustomizationManager.FACESET FaceSet;
    public float Priority;
}
