using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Refuelling the rocket: items and job icons for thrusters and supplies.
/// </summary>
[System.Serializable]
public class PSIBuildSpaceProgramRefuelInfo
{
    public List<PSIItemUnit> RequiredItemUnitsThrusters = new List<PSIItemUnit>();
    public List<PSIItemUnit> RequiredItemUnitsSupplies = new List<PSIItemUnit>();
    public Sprite SpriteJobIconValidThrusters;
    public Sprite SpriteJobIconInvalidThrusters;
    public Sprite SpriteJobIconValidSupplies;
    public Sprite SpriteJobIconInvalidSupplies;
}
