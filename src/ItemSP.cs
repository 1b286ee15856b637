using UnityEngine;

/// <summary>
/// A science point type: its title and icons, its value and the skill gained producing it.
/// </summary>
[System.Serializable]
public class ItemSP
{
    public int ID;
    public string Title;
    public Sprite SpriteValid;
    public Sprite SpriteInvalid;
    public float Value;
    public float SkillValue;
}
