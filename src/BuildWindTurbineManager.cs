using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the wind zone of every wind turbine: which turbines claim each block, so turbines whose
/// zones overlap can be found.
/// </summary>
public class BuildWindTurbineManager : MonoBehaviour
{
    private Dictionary<TerrainBlock, List<BuildComponentPowerWindTurbine>> turbinesByTerrainBlock = new Dictionary<TerrainBlock, List<BuildComponentPowerWindTurbine>>();

    /// <summary>
    /// Blocks outside the world (null) are skipped; a turbine is listed once per block.
    /// </summary>
    public void AddWindTurbine(List<TerrainBlock> terrainBlocksZone, BuildComponentPowerWindTurbine windTurbine)
    {
        foreach (TerrainBlock terrainBlock in terrainBlocksZone)
        {
            if (terrainBlock == null)
            {
                continue;
            }
            List<BuildComponentPowerWindTurbine> turbines;
            if (!turbinesByTerrainBlock.TryGetValue(terrainBlock, out turbines))
            {
                turbines = new List<BuildComponentPowerWindTurbine>();
                turbinesByTerrainBlock.Add(terrainBlock, turbines);
            }
            if (!turbines.Contains(windTurbine))
            {
                turbines.Add(windTurbine);
            }
        }
    }

    public void RemoveWindTurbine(List<TerrainBlock> terrainBlocksZone, BuildComponentPowerWindTurbine windTurbine)
    {
        foreach (TerrainBlock terrainBlock in terrainBlocksZone)
        {
            List<BuildComponentPowerWindTurbine> turbines;
            if (terrainBlock == null || !turbinesByTerrainBlock.TryGetValue(terrainBlock, out turbines))
            {
                continue;
            }
            turbines.Remove(windTurbine);
            if (turbines.Count == 0)
            {
                turbinesByTerrainBlock.Remove(terrainBlock);
            }
        }
    }
}
