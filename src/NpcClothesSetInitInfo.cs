using System;
using UnityEngine;

/// <summary>
/// The clothes a colonist starts with: for the head (H), shirt (S), trousers (T) and two more slots
/// (0, 1), the clothes item id (-1 for none) and its three colours. IsC0Out tells whether the slot-0
/// piece is worn over the shirt. NTS_NpcInitInfo copies it field by field for the network.
/// </summary>
[Serializable]
public class NpcClothesSetInitInfo
{
    public int ItemIDH = -1;
    public Color32 ColorHR = Color.white;
    public Color32 ColorHG = Color.white;
    public Color32 ColorHB = Color.white;

    public int ItemIDS = -1;
    public Color32 ColorSR = Color.white;
    public Color32 ColorSG = Color.white;
    public Color32 ColorSB = Color.white;

    public int ItemIDT = -1;
    public Color32 ColorTR = Color.white;
    public Color32 ColorTG = Color.white;
    public Color32 ColorTB = Color.white;

    public int ItemID0 = -1;
    public Color32 Color0R = Color.white;
    public Color32 Color0G = Color.white;
    public Color32 Color0B = Color.white;

    public int ItemID1 = -1;
    public Color32 Color1R = Color.white;
    public Color32 Color1G = Color.white;
    public Color32 Color1B = Color.white;

    public bool IsC0Out;

    public NpcClothesSetInitInfo()
    {
    }

    public SaveNpcClothesSetInitInfo Save()
    {
        return new SaveNpcClothesSetInitInfo
        {
            ItemIDH = this.ItemIDH,
            ColorHR = this.ColorHR,
            ColorHG = this.ColorHG,
            ColorHB = this.ColorHB,
            ItemIDS = this.ItemIDS,
            ColorSR = this.ColorSR,
            ColorSG = this.ColorSG,
            ColorSB = this.ColorSB,
            ItemIDT = this.ItemIDT,
            ColorTR = this.ColorTR,
            ColorTG = this.ColorTG,
            ColorTB = this.ColorTB,
            ItemID0 = this.ItemID0,
            Color0R = this.Color0R,
            Color0G = this.Color0G,
            Color0B = this.Color0B,
            ItemID1 = this.ItemID1,
            Color1R = this.Color1R,
            Color1G = this.Color1G,
            Color1B = this.Color1B,
            IsC0Out = this.IsC0Out
        };
    }

    /// <summary>
    /// A save without clothes (older saves) gives the empty set.
    /// </summary>
    public static NpcClothesSetInitInfo Load(SaveNpcClothesSetInitInfo save)
    {
        if (save == null)
        {
            return new NpcClothesSetInitInfo();
        }
        return new NpcClothesSetInitInfo
        {
            ItemIDH = save.ItemIDH,
            ColorHR = save.ColorHR,
            ColorHG = save.ColorHG,
            ColorHB = save.ColorHB,
            ItemIDS = save.ItemIDS,
            ColorSR = save.ColorSR,
            ColorSG = save.ColorSG,
            ColorSB = save.ColorSB,
            ItemIDT = save.ItemIDT,
            ColorTR = save.ColorTR,
            ColorTG = save.ColorTG,
            ColorTB = save.ColorTB,
            ItemID0 = save.ItemID0,
            Color0R = save.Color0R,
            Color0G = save.Color0G,
            Color0B = save.Color0B,
            ItemID1 = save.ItemID1,
            Color1R = save.Color1R,
            Color1G = save.Color1G,
            Color1B = save.Color1B,
            IsC0Out = save.IsC0Out
        };
    }
}
