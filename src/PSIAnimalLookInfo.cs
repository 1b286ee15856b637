using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Blood effect textures of an animal.
/// </summary>
[System.Serializable]
public class PSIAnimalLookInfo
{
    public List<Texture2D> TexturesBloodEffects = new List<Texture2D>();
}
