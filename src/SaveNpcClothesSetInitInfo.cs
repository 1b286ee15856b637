using System;
using UnityEngine;

/// <summary>
/// Saved form of an NpcClothesSetInitInfo: item id and three colors of each clothes slot.
/// </summary>
[Serializable]
public class SaveNpcClothesSetInitInfo
{
	public int ItemIDH;
	public Color32 ColorHR;
	public Color32 ColorHG;
	public Color32 ColorHB;
	public int ItemIDS;
	public Color32 ColorSR;
	public Color32 ColorSG;
	public Color32 ColorSB;
	public int ItemIDT;
	public Color32 ColorTR;
	public Color32 ColorTG;
	public Color32 ColorTB;
	public int ItemID0;
	public Color32 Color0R;
	public Color32 Color0G;
	public Color32 Color0B;
	public int ItemID1;
	public Color32 Color1R;
	public Color32 Color1G;
	public Color32 Color1B;
	public bool IsC0Out;
}
