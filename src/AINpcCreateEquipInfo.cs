/*
 * Equipment setup for created NPCs: a keyed info holding a list of equipment chances. The KS class
 * only holds a key that defaults to "default".
 */
using System.Collections.Generic;
using UnityEngine;

public class AINpcCreateEquipInfoKS
{
    public string KeyInfo = "default";
}

public partial class AINpcCreateEquipInfo
{
    public AINpcCreateEquipInfo()
    {
        KeyThis = "default";
        MeleeToRangeProbability = new Vector2(1, 1);
        MeleeHasShieldProbability = new Vector2(1, 1);
        AIEquipChances = new List<AINpcCreateEquipChance>();
    }

    public string KeyThis;

    public List<AINpcCreateEquipChance> AIEquipChances;
}
