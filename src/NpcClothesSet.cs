using System;
using UnityEngine;

/// <summary>
/// One outfit a colonist can be created with (NpcCustomizationManager.NpcClothesSets, set in the
/// inspector, drawn by GetRandomNpcClothesSet): the item id worn on each clothes slot, named as
/// in NpcClothesSetInitInfo (H, S, T, 0, 1), -1 for an empty slot, and whether slot 0 is worn
/// outside (IsC0Out).
/// </summary>
[Serializable] public class NpcClothesSet
{
    public int ItemIDH = -1;
    public int ItemIDS = -1;
    public int ItemIDT = -1;
    public int ItemID0 = -1;
    public int ItemID1 = -1;
    public bool IsC0Out;
}
