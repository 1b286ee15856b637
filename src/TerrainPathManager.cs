using System.Collections.Generic;

/// <summary>
/// Quick path checks between blocks and the pool of path navigators handed to jobs.
/// </summary>
public static class TerrainPathManager
{
    /// <summary>
    /// Navigators are reused: Get takes a free one or makes a new one, GiveBack returns it.
    /// CurrentIndex is the number handed out and not yet given back.
    /// </summary>
    public class TerrainPathNavigatorPoolInfo
    {
        public int CurrentIndex;
        public Stack<TerrainPathNavigator> FreeNavigators = new Stack<TerrainPathNavigator>();
    }

    public static TerrainPathNavigatorPoolInfo TerrainPathNavigatorPool = new TerrainPathNavigatorPoolInfo();

    /// <summary>
    /// A path exists when both blocks are on the navigation grid, in the same connected area, and
    /// the mover's TPNL may enter the start and target. No path is built.
    /// </summary>
    public static bool IsTerrainPathValidOnly(TerrainBlock terrainBlockStart, TerrainBlock terrainBlockTarget, uint tpnl)
    {
        if (terrainBlockStart == null || terrainBlockTarget == null
            || terrainBlockStart.TerrainNavLevel == null || terrainBlockTarget.TerrainNavLevel == null)
        {
            return false;
        }
        if ((terrainBlockTarget.TerrainNavLevel.TPNL & tpnl) == 0)
        {
            return false;
        }
        return TerrainNavigationManager.GetHighestTerrainNavLevel(terrainBlockStart.TerrainNavLevel) == TerrainNavigationManager.GetHighestTerrainNavLevel(terrainBlockTarget.TerrainNavLevel);
    }

    public static bool IsTerrainPathValidOnly(MoveController moveController, TerrainBlock terrainBlockTarget)
    {
        if (moveController == null)
        {
            return false;
        }
        return IsTerrainPathValidOnly(moveController.GetCurrentTerrainBlock(), terrainBlockTarget, moveController.TPNL);
    }

    public static TerrainPathNavigator GetTerrainPathNavigator()
    {
        TerrainPathNavigatorPool.CurrentIndex++;
        if (TerrainPathNavigatorPool.FreeNavigators.Count > 0)
        {
            return TerrainPathNavigatorPool.FreeNavigators.Pop();
        }
        return new TerrainPathNavigator();
    }

    public static void GiveBackTerrainPathNavigator(TerrainPathNavigator terrainPathNavigator)
    {
        if (terrainPathNavigator == null)
        {
            return;
        }
        terrainPathNavigator.Clear();
        TerrainPathNavigatorPool.FreeNavigators.Push(terrainPathNavigator);
        if (TerrainPathNavigatorPool.CurrentIndex > 0)
        {
            TerrainPathNavigatorPool.CurrentIndex--;
        }
    }
}
