using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The path a creature walks for a job: the navigation nodes from its block to the target, how far
/// along it is, the block the path was last searched to and the Y angle to face on arrival.
/// Navigators come from TerrainPathManager and are given back there when the job ends.
/// </summary>
public class TerrainPathNavigator
{
    public List<TerrainNavLevel> TerrainNavLevelsPath = new List<TerrainNavLevel>(64);
    public int CurrentPathIndex;

    /// <summary>
    /// The block the last path search ended on; null while no path was searched.
    /// </summary>
    public TerrainBlock LastTerrainBlockTargetAIPath;
    public float EndRotationY = -1f;

    /// <summary>
    /// Takes over a found path (copied, since the search result list is shared) and starts at its
    /// first node.
    /// </summary>
    public void ReInit(List<TerrainNavLevel> terrainNavLevelsPath, TerrainBlock terrainBlockTarget)
    {
        TerrainNavLevelsPath.Clear();
        TerrainNavLevelsPath.AddRange(terrainNavLevelsPath);
        CurrentPathIndex = 0;
        LastTerrainBlockTargetAIPath = terrainBlockTarget;
        EndRotationY = -1f;
    }

    public void Clear()
    {
        TerrainNavLevelsPath.Clear();
        CurrentPathIndex = 0;
        LastTerrainBlockTargetAIPath = null;
        EndRotationY = -1f;
    }

    /// <summary>
    /// Takes the Y component of Euler angles in degrees.
    /// </summary>
    public void SetEndRotation(Vector3 eulerAngles)
    {
        EndRotationY = eulerAngles.y;
    }

    /// <summary>
    /// The block at the end of the path, or the searched target when the path is empty.
    /// </summary>
    public TerrainBlock GetLastTerrainBlockTarget()
    {
        if (TerrainNavLevelsPath.Count > 0)
        {
            return TerrainNavLevelsPath[TerrainNavLevelsPath.Count - 1].TerrainBlock;
        }
        return LastTerrainBlockTargetAIPath;
    }
}
