using UnityEngine;

/// <summary>
/// The face shown while a status effect's value is inside Range.
/// </summary>
[System.Serializable]
public class ItemSEFaceInfluenceInfo
{
    public Vector2 Range = new Vector2(0f, 1f);
    public PSIFaceExpression PSIFaceExpression = new PSIFaceExpression();
}
