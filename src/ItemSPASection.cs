using UnityEngine;

/// <summary>
/// A section of a science panel: title, size and its colours when enabled and disabled.
/// </summary>
[System.Serializable]
public class ItemSPASection
{
    public string Title;
    public Vector2Int Dimension;
    public Color ColorEnabled;
    public Color ColorDisabled;
}
