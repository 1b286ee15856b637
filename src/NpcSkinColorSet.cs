using System;
using UnityEngine;

/// <summary>
/// One skin tone a colonist can have (NpcCustomizationManager.NpcSkinColorSets, set in the
/// inspector): the healthy colour and the ones the skin turns to when diseased and when dead, as
/// NpcInitInfo keeps them in ColorSkin, ColorSkinDiseased and ColorSkinDead.
/// </summary>
[Serializable] public class NpcSkinColorSet
{
    public Color32 ColorSkin = Color.white;
    public Color32 ColorSkinDiseased = Color.white;
    public Color32 ColorSkinDead = Color.white;
}
