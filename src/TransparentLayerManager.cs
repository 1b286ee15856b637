using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's view cut: the cave layer (the highest chunk level of the terrain still shown) and
/// the build transparency section (the building level whose walls are cut, and how). Terrain,
/// buildings, items, creatures, zones and projectiles ask it whether they are visible; after a
/// change it makes them all reset their visibility.
/// A layer is one row of TerrainChunk3Y, TerrainManager.CHUNK_SIZE3Y blocks high. With no
/// section the cut is off and everything is visible.
/// </summary>
public static class TransparentLayerManager
{
    /// <summary>
    /// One step of the build transparency: the level (1-based chunk row, so Index - 1 is the
    /// layer) and what happens to the walls on that level.
    /// </summary>
    public class TransparentModeSection
    {
        public BUILD_TRANSPARENT_MODE TransparentMode;
        public int Index;

        public TransparentModeSection(BUILD_TRANSPARENT_MODE transparentMode, int index)
        {
            TransparentMode = transparentMode;
            Index = index;
        }
    }

    /// <summary>
    /// The highest cave layer: the visible terrain height in layers, minus one.
    /// </summary>
    public const int CAVE_TRANSPARENT_LAYER_MAX = TerrainManager.VIS_BLOCK_HEIGHT / TerrainManager.CHUNK_SIZE3Y - 1;

    /// <summary>
    /// Chunk rows above this layer are cut away while a section is set.
    /// </summary>
    public static int CAVE_TRANSPARENT_LAYER = CAVE_TRANSPARENT_LAYER_MAX;

    /// <summary>
    /// Null while the cut is off.
    /// </summary>
    public static TransparentModeSection CurrentTransparentModeSection;

    /// <summary>
    /// The order SwitchTransparentMode steps through; "off" (no section) sits before the first.
    /// </summary>
    private static readonly BUILD_TRANSPARENT_MODE[] SWITCH_MODES = new BUILD_TRANSPARENT_MODE[]
    {
        BUILD_TRANSPARENT_MODE.WALLS,
        BUILD_TRANSPARENT_MODE.HALF_WALLS,
        BUILD_TRANSPARENT_MODE.HALF_WALLS_T
    };

    public static void Init()
    {
        Clear();
    }

    /// <summary>
    /// Back to no cut and the top layer, without touching the world (which may be gone).
    /// </summary>
    public static void Clear()
    {
        CurrentTransparentModeSection = null;
        CAVE_TRANSPARENT_LAYER = CAVE_TRANSPARENT_LAYER_MAX;
    }

    /// <summary>
    /// Steps the cave layer by delta. The first step while the cut is off only switches the cut
    /// on at the current layer; stepping up past the top layer switches it off again. In the
    /// combined mode the build section follows the cave layer.
    /// </summary>
    public static void ChangeCaveTransparentLayer(int delta)
    {
        if (CurrentTransparentModeSection == null)
        {
            CurrentTransparentModeSection = new TransparentModeSection(SWITCH_MODES[0], CAVE_TRANSPARENT_LAYER + 1);
            ResetAll();
            return;
        }
        if (CAVE_TRANSPARENT_LAYER + delta > CAVE_TRANSPARENT_LAYER_MAX)
        {
            CurrentTransparentModeSection = null;
            CAVE_TRANSPARENT_LAYER = CAVE_TRANSPARENT_LAYER_MAX;
            ResetAll();
            return;
        }
        SetCaveTransparentLayer(CAVE_TRANSPARENT_LAYER + delta);
    }

    /// <summary>
    /// Sets the cave layer (clamped to 0..CAVE_TRANSPARENT_LAYER_MAX) and makes everything reset
    /// its visibility.
    /// </summary>
    public static void SetCaveTransparentLayer(int layer)
    {
        CAVE_TRANSPARENT_LAYER = Mathf.Clamp(layer, 0, CAVE_TRANSPARENT_LAYER_MAX);
        if (CurrentTransparentModeSection != null && Settings.TRANSPARENT_MODE == Settings.TRANSPARENTMODE.COMBINED)
        {
            CurrentTransparentModeSection.Index = CAVE_TRANSPARENT_LAYER + 1;
        }
        ResetAll();
    }

    /// <summary>
    /// Steps the wall mode of the build section by direction (+1 or -1) through off, WALLS,
    /// HALF_WALLS and HALF_WALLS_T, wrapping around. A new section starts on the current cave
    /// layer's level.
    /// </summary>
    public static void SwitchTransparentMode(int direction)
    {
        int count = SWITCH_MODES.Length + 1;
        int current = 0;
        if (CurrentTransparentModeSection != null)
        {
            current = System.Array.IndexOf(SWITCH_MODES, CurrentTransparentModeSection.TransparentMode) + 1;
        }
        int next = ((current + direction) % count + count) % count;
        if (next == 0)
        {
            CurrentTransparentModeSection = null;
        }
        else if (CurrentTransparentModeSection == null)
        {
            CurrentTransparentModeSection = new TransparentModeSection(SWITCH_MODES[next - 1], CAVE_TRANSPARENT_LAYER + 1);
        }
        else
        {
            CurrentTransparentModeSection.TransparentMode = SWITCH_MODES[next - 1];
        }
        ResetAll();
    }

    /// <summary>
    /// Levels below the section's show everything, its own level gets the section's mode, and
    /// the levels above it are invisible. With no section everything shows.
    /// </summary>
    public static BUILD_TRANSPARENT_MODE GetBuildTransparentMode(TerrainChunk3Y terrainChunk3Y)
    {
        if (terrainChunk3Y == null)
        {
            return BUILD_TRANSPARENT_MODE.ROOFS;
        }
        return GetBuildTransparentModeOfLevel(terrainChunk3Y.TerrainChunkIndex.y + 1);
    }

    public static BUILD_TRANSPARENT_MODE GetBuildTransparentMode(TerrainBlock terrainBlock)
    {
        if (terrainBlock == null)
        {
            return BUILD_TRANSPARENT_MODE.ROOFS;
        }
        if (terrainBlock.TerrainChunk3Y != null)
        {
            return GetBuildTransparentMode(terrainBlock.TerrainChunk3Y);
        }
        return GetBuildTransparentModeOfLevel(GetCaveTransparentLayerOfBlockWithOutOut(terrainBlock) + 1);
    }

    private static BUILD_TRANSPARENT_MODE GetBuildTransparentModeOfLevel(int level)
    {
        if (CurrentTransparentModeSection == null || level < CurrentTransparentModeSection.Index)
        {
            return BUILD_TRANSPARENT_MODE.ROOFS;
        }
        if (level == CurrentTransparentModeSection.Index)
        {
            return CurrentTransparentModeSection.TransparentMode;
        }
        return BUILD_TRANSPARENT_MODE.INVISIBLE;
    }

    public static bool IsRoofVisible(BUILD_TRANSPARENT_MODE mode)
    {
        return mode == BUILD_TRANSPARENT_MODE.ROOFS;
    }

    public static bool IsRoofAndWallVisible(BUILD_TRANSPARENT_MODE mode)
    {
        return mode == BUILD_TRANSPARENT_MODE.ROOFS || mode == BUILD_TRANSPARENT_MODE.WALLS;
    }

    /// <summary>
    /// The cave layer a block lies in, from its own height alone (not from the block's stored
    /// CaveTransparentLayer).
    /// </summary>
    public static int GetCaveTransparentLayerOfBlockWithOutOut(TerrainBlock terrainBlock)
    {
        if (terrainBlock == null)
        {
            return CAVE_TRANSPARENT_LAYER_MAX;
        }
        return Mathf.Clamp(terrainBlock.TerrainBlockIndex.y / TerrainManager.CHUNK_SIZE3Y, 0, CAVE_TRANSPARENT_LAYER_MAX);
    }

    /// <summary>
    /// Makes everything that depends on the cut reset its visibility. Managers not there yet (no
    /// world loaded) are skipped.
    /// </summary>
    private static void ResetAll()
    {
        if (MainManager.TerrainManager != null && MainManager.TerrainManager.TerrainChunks3Y != null)
        {
            MainManager.TerrainManager.SetCaveTransparentLayer(CAVE_TRANSPARENT_LAYER);
        }
        if (MainManager.BuildingManager != null)
        {
            List<BuildComponent> buildComponents = MainManager.BuildingManager.BuildComponentsAll;
            for (int i = 0; i < buildComponents.Count; i++)
            {
                if (buildComponents[i] != null)
                {
                    buildComponents[i].ResetTransparency();
                }
            }
            if (MainManager.BuildingManager.BuildPreManager != null)
            {
                List<BuildComponentPre> buildComponentsPre = MainManager.BuildingManager.BuildPreManager.BuildComponentsPre;
                for (int i = 0; i < buildComponentsPre.Count; i++)
                {
                    if (buildComponentsPre[i] != null)
                    {
                        buildComponentsPre[i].ResetTransparency();
                    }
                }
            }
        }
        if (MainManager.ItemContainerManager != null)
        {
            MainManager.ItemContainerManager.ResetTransparency();
        }
        if (MainManager.TerrainZoneManager != null)
        {
            foreach (TerrainZonePlants terrainZonePlants in MainManager.TerrainZoneManager.TerrainZonesPlants)
            {
                terrainZonePlants.ResetTransparency();
            }
        }
        if (MainManager.PoolObjectManager != null)
        {
            MainManager.PoolObjectManager.ResetTransparency();
        }
        NpcManager.ResetTranparency();
    }
}
