using System;
using UnityEngine;

/// <summary>
/// The clothes of an npc: item and three colours for head, shirt, trousers and two more slots.
/// </summary>
public struct NTS_NpcClothesSetInfo
{
    public Int32   ItemIDH;
    public Color32 ColorHR;
    public Color32 ColorHG;
    public Color32 ColorHB;
    public Int32   ItemIDS;
    public Color32 ColorSR;
    public Color32 ColorSG;
    public Color32 ColorSB;
    public Int32   ItemIDT;
    public Color32 ColorTR;
    public Color32 ColorTG;
    public Color32 ColorTB;
    public Int32   ItemID0;
    public Color32 Color0R;
    public Color32 Color0G;
    public Color32 Color0B;
    public Int32   ItemID1;
    public Color32 Color1R;
    public Color32 Color1G;
    public Color32 Color1B;
    public Boolean IsC0Out;
}
