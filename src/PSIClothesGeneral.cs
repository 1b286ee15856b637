using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A piece of clothing: which body part it covers, its prefab, icon and body textures, the blood
/// textures laid over it, and its colours (how many, their keys and the preferred start colours).
/// </summary>
[System.Serializable]
public class PSIClothesGeneral
{
    /// <summary>
    /// The body part a piece covers. No first-commit code reads the values; the json gives the kind
    /// as a key, which GetTypeFromKey maps.
    /// </summary>
    public enum CLOTHES_TYPE { NULL, UPPER, LOWER, FULL }

    public CLOTHES_TYPE ClothesType;
    public GameObject PrefabClothes;
    public Sprite SpriteSprite;
    public Texture2D TextureSprite;
    public Texture2D TextureBodyNormal;
    public List<Texture2D> TexturedBloodEffects = new List<Texture2D>();
    public int ColorsCount = 1;
    public List<int> PreferedStartColorIndices = new List<int>();
    public List<string> ColorKeys = new List<string>();
    public bool IsGlasses;

    /// <summary>
    /// Maps the json key ("upper", "lower", "full", any case) to the kind; an unknown or missing
    /// key gives NULL.
    /// </summary>
    public static CLOTHES_TYPE GetTypeFromKey(string key)
    {
        if (string.IsNullOrEmpty(key))
        {
            return CLOTHES_TYPE.NULL;
        }
        switch (key.ToLowerInvariant())
        {
            case "upper":
                return CLOTHES_TYPE.UPPER;
            case "lower":
                return CLOTHES_TYPE.LOWER;
            case "full":
                return CLOTHES_TYPE.FULL;
            default:
                return CLOTHES_TYPE.NULL;
        }
    }
}
