using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Build mode functions shared by build components and blueprints: whether a component is gone,
/// keys of power cable places, turning neighbour sets into a component's own frame, setting up the
/// shape info of construction parts and finding where a worker stands to build a floor or roof.
/// </summary>
public static class BMF
{
    /// <summary>
    /// Wall kinds the wall visibility is checked for.
    /// </summary>
    public enum WALL_TYPE { WALL, WIN, DOOR }

    /// <summary>
    /// How far below a floor or roof a worker may stand to build it.
    /// </summary>
    public const int MAX_CONSTRUCTION_REACH_DOWN = 3;

    private static readonly Vector3Int[] NEIGHBOURS8 =
    {
        new Vector3Int(0, 0, 1), new Vector3Int(1, 0, 1), new Vector3Int(1, 0, 0), new Vector3Int(1, 0, -1),
        new Vector3Int(0, 0, -1), new Vector3Int(-1, 0, -1), new Vector3Int(-1, 0, 0), new Vector3Int(-1, 0, 1)
    };

    /// <summary>
    /// True for a component or blueprint that no longer exists: null, its game object destroyed,
    /// or a finished component whose status controller is destroyed.
    /// </summary>
    public static bool IsBCDestroyed(BuildComponentBase buildComponentBase)
    {
        if ((Object)buildComponentBase == null)
        {
            return true;
        }
        BuildComponent buildComponent = buildComponentBase as BuildComponent;
        if (buildComponent != null && buildComponent.BuildComponentStatusController != null)
        {
            return StatusController.IsSCDestroyed(buildComponent.BuildComponentStatusController);
        }
        return false;
    }

    /// <summary>
    /// Key of a power cable place: the block and the side of it the cable lies on.
    /// </summary>
    public static string GetPCKey(TerrainBlock terrainBlock, BuildingManager.DIRECTION_TYPE directionType)
    {
        Vector3Int index = terrainBlock.TerrainBlockIndex;
        return index.x + "_" + index.y + "_" + index.z + "_" + (int)directionType;
    }

    /// <summary>
    /// Turns the eight neighbours, given in world order front, front-right, right, back-right,
    /// back, back-left, left, front-left, into the frame of a component with this rotation: each
    /// 90 degrees moves them two places (at 90 degrees the component's front is the world right).
    /// </summary>
    public static void RotateByRotationType<T>(BuildComponentBase.ROATATION_TYPE rotationType, ref T f, ref T fr, ref T r, ref T br, ref T b, ref T bl, ref T l, ref T fl)
    {
        int shift = ((int)rotationType / 90) * 2;
        if (shift == 0)
        {
            return;
        }
        T[] world = { f, fr, r, br, b, bl, l, fl };
        f = world[(0 + shift) % 8];
        fr = world[(1 + shift) % 8];
        r = world[(2 + shift) % 8];
        br = world[(3 + shift) % 8];
        b = world[(4 + shift) % 8];
        bl = world[(5 + shift) % 8];
        l = world[(6 + shift) % 8];
        fl = world[(7 + shift) % 8];
    }

    /// <summary>
    /// Fills the shape info of a construction part from the component: its block and rotation,
    /// whether it may be built there and whether it is a blueprint.
    /// </summary>
    public static void SetUpBuildModeInfoConstructionSingle(ref BuildConstructionInfoSingle info, BuildComponentBase buildComponentBase, bool isBuildingValid, bool isPre)
    {
        info.IsNull = false;
        info.TerrainBlock = buildComponentBase.TerrainBlock;
        info.RotationType = buildComponentBase.RotationType;
        info.IsBuildingValid = isBuildingValid;
        info.IsPre = isPre;
    }

    /// <summary>
    /// Where a worker stands to build the floor or roof block: a walkable block under it or beside
    /// it, up to MAX_CONSTRUCTION_REACH_DOWN levels lower, reachable from the start; the nearest
    /// one wins. endRotation points from there to the part.
    /// </summary>
    public static TerrainBlock TryGetTerrainBlockBuildConstructionFloor(TerrainBlock terrainBlockStart, TerrainBlock terrainBlockConstruction, uint tpnl, ref Vector3 endRotation, HashSet<TerrainNavLevel> invalidTerrainNavLevels)
    {
        if (terrainBlockStart == null || terrainBlockConstruction == null)
        {
            return null;
        }
        TerrainBlock best = null;
        int bestDistance = int.MaxValue;
        Vector3Int origin = terrainBlockConstruction.TerrainBlockIndex;
        for (int down = 1; down <= MAX_CONSTRUCTION_REACH_DOWN + 1; down++)
        {
            for (int i = -1; i < NEIGHBOURS8.Length; i++)
            {
                Vector3Int offset = i < 0 ? Vector3Int.zero : NEIGHBOURS8[i];
                TerrainBlock ground = TF.GetTerrainBlockAtIndex(new Vector3Int(origin.x + offset.x, origin.y - down, origin.z + offset.z));
                if (ground == null || !ground.IsWalkable)
                {
                    continue;
                }
                if (invalidTerrainNavLevels != null && ground.TerrainNavLevel != null)
                {
                    TerrainNavLevel highest = TerrainNavigationManager.GetHighestTerrainNavLevel(ground.TerrainNavLevel);
                    if (highest != null && invalidTerrainNavLevels.Contains(highest))
                    {
                        continue;
                    }
                }
                Vector3Int d = ground.TerrainBlockIndex - terrainBlockStart.TerrainBlockIndex;
                int distance = d.x * d.x + d.y * d.y + d.z * d.z;
                if (distance >= bestDistance)
                {
                    continue;
                }
                if (!TerrainPathManager.IsTerrainPathValidOnly(terrainBlockStart, ground, tpnl))
                {
                    continue;
                }
                best = ground;
                bestDistance = distance;
            }
        }
        if (best != null)
        {
            Vector3 direction = new Vector3(origin.x - best.TerrainBlockIndex.x, 0f, origin.z - best.TerrainBlockIndex.z);
            endRotation = direction == Vector3.zero ? Vector3.forward : direction.normalized;
        }
        return best;
    }
}
