using UnityEngine;

/// <summary>
/// A status effect kind (injury, bleeding, burning, poisoning...): ID, title (and its key) and the icons.
/// </summary>
[System.Serializable]
public class ItemSE
{
    public int ID;
    public string Title;
    public string TitleKey;
    public Sprite Sprite;
    public Sprite SpriteBack;
}
