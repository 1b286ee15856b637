/*
 * One equipment entry: a type, a value, and a unit cap that defaults to -1.
 */
using UnityEngine;

public class AINpcCreateEquipChance
{
    public EquipmentBase.AIEQUIPMENTTYPE AIEquipmentType;
    public int EquipmentValue;
    public int MaxUnits = -1;
}
