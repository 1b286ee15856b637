using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps every blueprint (BuildComponentPre) in the world, and the power cable blueprints by their
/// cable key (block and side, see BMF.GetPCKey). Builders search blueprints through it.
/// </summary>
public class BuildPreManager : MonoBehaviour
{
    public List<BuildComponentPre> BuildComponentsPre = new List<BuildComponentPre>();

    public Dictionary<string, BuildComponentPrePowerCable> BuildComponentsPrePowerCable = new Dictionary<string, BuildComponentPrePowerCable>();

    /// <summary>
    /// Shared result of TryCreateForNpcJobBuildBuildComponentPre; refilled on every call.
    /// </summary>
    private List<BuildComponentPre> buildComponentsPreForNpcJob = new List<BuildComponentPre>();

    public void AddBuildComponentPre(BuildComponentPre buildComponentPre)
    {
        if (buildComponentPre != null && !BuildComponentsPre.Contains(buildComponentPre))
        {
            BuildComponentsPre.Add(buildComponentPre);
        }
    }

    public void RemoveBuildComponentPre(BuildComponentPre buildComponentPre)
    {
        BuildComponentsPre.Remove(buildComponentPre);
        BuildComponentPrePowerCable buildComponentPrePowerCable = buildComponentPre as BuildComponentPrePowerCable;
        if (buildComponentPrePowerCable != null)
        {
            BuildComponentsPrePowerCable.Remove(BMF.GetPCKey(buildComponentPrePowerCable.TerrainBlock, buildComponentPrePowerCable.BuildPowerCableInfoSingle.DirectionType));
        }
    }

    /// <summary>
    /// The power cable blueprint on the side of the block, or null.
    /// </summary>
    public BuildComponentPrePowerCable GetBuildComponentPrePowerCableAtTerrainBlock(TerrainBlock terrainBlock, BuildingManager.DIRECTION_TYPE directionType)
    {
        if (terrainBlock == null)
        {
            return null;
        }
        BuildComponentPrePowerCable buildComponentPrePowerCable;
        if (BuildComponentsPrePowerCable.TryGetValue(BMF.GetPCKey(terrainBlock, directionType), out buildComponentPrePowerCable))
        {
            return buildComponentPrePowerCable;
        }
        return null;
    }

    /// <summary>
    /// Blueprints of the owner that have all their items and nobody working on them, nearest to
    /// the block first. The list is shared and refilled on the next call.
    /// </summary>
    public List<BuildComponentPre> TryCreateForNpcJobBuildBuildComponentPre(TerrainBlock terrainBlockStart, int ownerID)
    {
        buildComponentsPreForNpcJob.Clear();
        foreach (BuildComponentPre buildComponentPre in BuildComponentsPre)
        {
            if (buildComponentPre == null || buildComponentPre.NTIdentity.OwnerID != ownerID)
            {
                continue;
            }
            if (buildComponentPre.IsLocked() || !buildComponentPre.IsReadyForBuild())
            {
                continue;
            }
            buildComponentsPreForNpcJob.Add(buildComponentPre);
        }
        if (terrainBlockStart != null)
        {
            Vector3Int start = terrainBlockStart.TerrainBlockIndex;
            buildComponentsPreForNpcJob.Sort((a, b) => GetDistanceSqr(a, start).CompareTo(GetDistanceSqr(b, start)));
        }
        return buildComponentsPreForNpcJob;
    }

    private static int GetDistanceSqr(BuildComponentPre buildComponentPre, Vector3Int start)
    {
        if (buildComponentPre.TerrainBlock == null)
        {
            return int.MaxValue;
        }
        Vector3Int d = buildComponentPre.TerrainBlock.TerrainBlockIndex - start;
        return d.x * d.x + d.y * d.y + d.z * d.z;
    }

    public void DestroyAll()
    {
        foreach (BuildComponentPre buildComponentPre in BuildComponentsPre)
        {
            DestroyImmediate(buildComponentPre.gameObject);
        }
        BuildComponentsPre.Clear();
        BuildComponentsPrePowerCable.Clear();
        buildComponentsPreForNpcJob.Clear();
    }
}
