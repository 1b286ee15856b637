using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// AI map point functions: where visitors enter the map (the start points of
/// AIMapPointStructureManager, else the border ring of AIMapManager), where
/// they go at a colony (near its colonists and buildings, or at its gathering point, a component
/// of the player built from an ItemBuildComponentGatheringPoint), and the border block a creature
/// leaves the map at. Every block handed out can be reached with the mover's TPNL from the other
/// end.
/// </summary>
public static class AIMF
{
    /// <summary>
    /// Border blocks tried for a spawn before giving up.
    /// </summary>
    public const int MAX_BORDER_TRIES = 32;

    /// <summary>
    /// Steps around the colony (or the gathering point) the visitors' target is drawn from.
    /// </summary>
    public const int RANGE_TARGET = 6;

    // ---------------------------------------------------------------- spawns

    /// <summary>
    /// A border block and a block at the colony of aiPlayerIDTarget that can be walked between;
    /// null when the colony or the way cannot be found.
    /// </summary>
    public static AIMF_Info GetValidAIMapPointColonistSpawn(uint tpnl, int aiPlayerIDTarget)
    {
        TerrainBlock terrainBlockColony = GetTerrainBlockColony(aiPlayerIDTarget);
        return CreateInfo(terrainBlockColony, tpnl);
    }

    /// <summary>
    /// As GetValidAIMapPointColonistSpawn, with the colony's gathering point as the target; null
    /// when the player has none that can be reached.
    /// </summary>
    public static AIMF_Info GetValidAIMapPointColonistSpawnGatheringPoint(uint tpnl, int aiPlayerIDTarget)
    {
        TerrainBlock terrainBlockGathering = GetTerrainBlockGatheringPoint(aiPlayerIDTarget, tpnl);
        return CreateInfo(terrainBlockGathering, tpnl);
    }

    private static AIMF_Info CreateInfo(TerrainBlock terrainBlockGoal, uint tpnl)
    {
        if (terrainBlockGoal == null)
        {
            return null;
        }

        TerrainBlock terrainBlockStart = GetRandomBorderTerrainBlock(terrainBlockGoal, tpnl);
        if (terrainBlockStart == null)
        {
            return null;
        }

        TerrainBlock terrainBlockTarget = AIPathManager.SearchNewTargetTerrainPath(terrainBlockGoal, tpnl, RANGE_TARGET);
        return new AIMF_Info
        {
            TerrainBlockStart = terrainBlockStart,
            TerrainBlockTarget = terrainBlockTarget ?? terrainBlockGoal
        };
    }

    /// <summary>
    /// A random border block from which the goal can be reached.
    /// </summary>
    private static TerrainBlock GetRandomBorderTerrainBlock(TerrainBlock terrainBlockGoal, uint tpnl)
    {
        // The start points of the map come first; any block of the border ring will do else.
        List<AIMapPointStart> points = AIMapPointStructureManager.GetValidAIMapPointsStart();
        for (int i = 0; i < MAX_BORDER_TRIES && points.Count > 0; i++)
        {
            TerrainBlock terrainBlock = TRandom.GetRandomValueOfList(points).TerrainBlock;
            if (TerrainPathManager.IsTerrainPathValidOnly(terrainBlockGoal, terrainBlock, tpnl) && TerrainPathManager.IsTerrainPathValidOnly(terrainBlock, terrainBlockGoal, tpnl))
            {
                return terrainBlock;
            }
        }

        List<TerrainBlock> terrainBlocksBorder = AIMapManager.GetTerrainBlocksBorder();
        if (terrainBlocksBorder.Count == 0)
        {
            return null;
        }

        for (int i = 0; i < MAX_BORDER_TRIES; i++)
        {
            TerrainBlock terrainBlock = TRandom.GetRandomValueOfList(terrainBlocksBorder);
            if (TerrainPathManager.IsTerrainPathValidOnly(terrainBlockGoal, terrainBlock, tpnl) && TerrainPathManager.IsTerrainPathValidOnly(terrainBlock, terrainBlockGoal, tpnl))
            {
                return terrainBlock;
            }
        }
        return null;
    }

    // ---------------------------------------------------------------- colony

    /// <summary>
    /// Where the colony is: the block of a living colonist of the player, else the block of one of
    /// his components; null when he has neither.
    /// </summary>
    private static TerrainBlock GetTerrainBlockColony(int aiPlayerIDTarget)
    {
        List<Npc> npcs = NpcManager.GetAllAliveNpcsOfOwner(aiPlayerIDTarget);
        if (npcs.Count > 0)
        {
            Npc npc = TRandom.GetRandomValueOfList(npcs);
            TerrainBlock terrainBlock = npc.NpcMoveController.GetCurrentTerrainBlock();
            if (terrainBlock != null)
            {
                return terrainBlock;
            }
        }

        foreach (BuildComponent buildComponent in MainManager.BuildingManager.BuildComponentsAll)
        {
            if (buildComponent != null && buildComponent.NTIdentity.OwnerID == aiPlayerIDTarget && !buildComponent.BuildComponentStatusController.IsDestroyed && buildComponent.TerrainBlock != null)
            {
                TerrainBlock terrainBlock = TF.GetWalkableTerrainBlockInYMinus(buildComponent.TerrainBlock);
                if (terrainBlock != null)
                {
                    return terrainBlock;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// A walkable block beside a gathering point of the player that tpnl may enter; null when he
    /// has none.
    /// </summary>
    private static TerrainBlock GetTerrainBlockGatheringPoint(int aiPlayerIDTarget, uint tpnl)
    {
        foreach (BuildComponent buildComponent in MainManager.BuildingManager.BuildComponentsAll)
        {
            if (buildComponent == null || buildComponent.NTIdentity.OwnerID != aiPlayerIDTarget || buildComponent.BuildComponentStatusController.IsDestroyed)
            {
                continue;
            }

            if (!(buildComponent.ItemBuildComponent is ItemBuildComponentGatheringPoint) || buildComponent.TerrainBlock == null)
            {
                continue;
            }

            foreach (TerrainBlock terrainBlock in TF.GetWalkableTerrainBlockInRadius(buildComponent.TerrainBlock, 2))
            {
                if (terrainBlock != null && terrainBlock.TerrainNavLevel != null && (terrainBlock.TerrainNavLevel.TPNL & tpnl) != 0)
                {
                    return terrainBlock;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// The gathering point of the player as far as the npc can walk there; null when it cannot.
    /// </summary>
    public static TerrainBlock GetValidTerrainBlockGatheringPoint(Npc npc, int aiPlayerIDTarget)
    {
        uint tpnl = npc.NpcMoveController.TPNL;
        TerrainBlock terrainBlock = GetTerrainBlockGatheringPoint(aiPlayerIDTarget, tpnl);
        if (terrainBlock == null || !TerrainPathManager.IsTerrainPathValidOnly(npc.NpcMoveController.GetCurrentTerrainBlock(), terrainBlock, tpnl))
        {
            return null;
        }
        return terrainBlock;
    }

    /// <summary>
    /// A block within range of the target that the npc can walk to; null when there is none.
    /// </summary>
    public static TerrainBlock GetValidAIMapPointInNear(Npc npc, TerrainBlock terrainBlockTarget, uint tpnl, int aiPlayerIDTarget, int range)
    {
        if (terrainBlockTarget == null)
        {
            terrainBlockTarget = GetTerrainBlockColony(aiPlayerIDTarget);
        }
        if (terrainBlockTarget == null)
        {
            return null;
        }

        TerrainBlock terrainBlock = AIPathManager.SearchNewTargetTerrainPath(terrainBlockTarget, tpnl, range);
        if (terrainBlock == null || !TerrainPathManager.IsTerrainPathValidOnly(npc.NpcMoveController.GetCurrentTerrainBlock(), terrainBlock, tpnl))
        {
            return null;
        }
        return terrainBlock;
    }

    // ---------------------------------------------------------------- leave

    /// <summary>
    /// The nearest border block that can be reached from the block; null when none can.
    /// </summary>
    public static TerrainBlock TryGetNearestAIMapPointBorderTerrainBlock(TerrainBlock terrainBlockCurrent, uint tpnl)
    {
        if (terrainBlockCurrent == null)
        {
            return null;
        }

        Vector3 position = (Vector3)terrainBlockCurrent.TerrainBlockIndex;
        TerrainBlock best = null;
        float distanceBest = float.MaxValue;
        foreach (TerrainBlock terrainBlock in AIMapManager.GetTerrainBlocksBorder())
        {
            float distance = ((Vector3)terrainBlock.TerrainBlockIndex - position).sqrMagnitude;
            if (distance >= distanceBest)
            {
                continue;
            }

            if (!TerrainPathManager.IsTerrainPathValidOnly(terrainBlockCurrent, terrainBlock, tpnl))
            {
                continue;
            }

            distanceBest = distance;
            best = terrainBlock;
        }
        return best;
    }

    /// <summary>
    /// The border block a creature walks to to leave the map.
    /// </summary>
    public static TerrainBlock GetTerrainBlockLeaveMapCreature(Creature creature)
    {
        MoveController moveController = Creature.TryGetMoveControllerOfCreature(creature);
        if (moveController == null)
        {
            return null;
        }
        return TryGetNearestAIMapPointBorderTerrainBlock(moveController.GetCurrentTerrainBlock(), moveController.TPNL);
    }
}
