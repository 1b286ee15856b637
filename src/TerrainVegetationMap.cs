/*
 * Scatters trees, rocks, fallen trees and plants over the interior cells of a terrain grid from a
 * seed, keeping the chosen cells in four static sets shared by every instance. ReInit and Load
 * take the grid size and seed and call CreateMaps, which runs four passes in a fixed order so that
 * later passes can avoid cells taken by earlier ones. Save stores only the seed and size, so cells
 * removed through RemoveFromAIMapManager are not recorded in it. CreateMaps never clears the sets,
 * so DestroyAll has to run before a new map is built or earlier places remain.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

public class TerrainVegetationMap
{
    /// <summary>
    /// Static, so every instance reads and fills the same sets; keys are grid cell coordinates.
    /// </summary>
    static public HashSet<Vector2Int> TerrainTreePlaces = new HashSet<Vector2Int>();
    static public HashSet<Vector2Int> TerrainRockPlaces = new HashSet<Vector2Int>();
    static public HashSet<Vector2Int> TerrainPlantPlaces = new HashSet<Vector2Int>();
    static public HashSet<Vector2Int> TerrainTreeFallenPlaces = new HashSet<Vector2Int>();
    public int RandomState;
    public int Witdh;
    public int Height;

    /// <summary>
    /// Side of the square blocks the passes walk; only whole blocks are visited, so a width of 100
    /// gives 12 blocks covering x 0 to 95 and cells 96 to 99 get nothing.
    /// </summary>
    public int Fac = 8;

    public TerrainVegetationMap()
    {
    }

    public void ReInit(TerrainMap terrainMap, int random)
    {
        Witdh = terrainMap.Width;
        Height = terrainMap.Height;
        RandomState = random;
        CreateMaps();
    }

    public void Load(SaveTerrainVegetationMap save)
    {
        RandomState = save.RandomState;
        Witdh = save.Witdh;
        Height = save.Height;
        CreateMaps();
    }


    public SaveTerrainVegetationMap Save()
    {
        var savedata = new SaveTerrainVegetationMap();
        savedata.RandomState = RandomState;
        savedata.Witdh = Witdh;
        savedata.Height = Height;
        return savedata;
    }

    public void DestroyAll()
    {
        TerrainTreePlaces.Clear();
        TerrainRockPlaces.Clear();
        TerrainPlantPlaces.Clear();
        TerrainTreeFallenPlaces.Clear();
    }

    public void RemoveFromAIMapManager(TerrainBlock terrainBlock)
    {
        // The block's x and z indices become the key's x and y.
        var key = new Vector2Int(terrainBlock.TerrainBlockIndex.x, terrainBlock.TerrainBlockIndex.z);
        // Drops the cell from every set, whatever kind was placed there.
        if (TerrainTreePlaces.Contains(key))
        {
            TerrainTreePlaces.Remove(key);
        }
        if (TerrainRockPlaces.Contains(key))
        {
            TerrainRockPlaces.Remove(key);
        }
        if (TerrainPlantPlaces.Contains(key))
        {
            TerrainPlantPlaces.Remove(key);
        }
        if (TerrainTreeFallenPlaces.Contains(key))
        {
            TerrainTreeFallenPlaces.Remove(key);
        }
    }

    void CreateMaps()
    {
        // Seeds TRandom with RandomState for the four passes and calls RestoreState afterwards.
        // Pass order matters: rocks check trees, fallen trees check trees and rocks, and plants
        // check all three.
        TRandom.InitState(RandomState);
        CreateMapTrees();
        CreateMapRocks();
        CreateMapTreesFallen();
        CreateMapPlants();
        TRandom.RestoreState();
    }

    private void CreateMapPlants()
    {
        // tmpCont counts placements owed: each hit adds one, and a cell refused by the checks
        // passes the debt on to later cells, even across blocks, because it is declared outside
        // all the loops.
        int tmpCont = 0;
        for (int i = 0; i < Witdh / Fac; i++)
        {
            for (int j = 0; j < Height / Fac; j++)
            {
                for (int i2 = ((i) * Fac); i2 < ((i) * Fac) + Fac; i2++)
                {
                    for (int j2 = ((j) * Fac); j2 < ((j) * Fac) + Fac; j2++)
                    {
                        // Border cells are skipped before any random draw, so they never hold a
                        // place and use no draws.
                        if (i2 == 0 || j2 == 0 || i2 == Witdh - 1 || j2 == Height - 1)
                        {
                            continue;
                        }
                        // A draw is taken for every non-border cell even while a placement is
                        // still owed, so the number of draws in a pass depends only on the grid
                        // size.
                        if (TRandom.Random01() <= 0.0465f)
                        {
                            tmpCont++;
                        }
                        // If a hit falls on a taken cell, the owed plant lands on the next cell in
                        // loop order (y first, then x, then the next block) that no earlier pass
                        // took.
                        if (tmpCont > 0)
                        {
                            var v = new Vector2Int(i2, j2);
                            // Plants avoid cells taken by the three earlier passes but may sit
                            // next to anything.
                            if (TerrainTreePlaces.Contains(v))
                            {
                                continue;
                            }
                            if (TerrainRockPlaces.Contains(v))
                            {
                                continue;
                            }
                            if (TerrainTreeFallenPlaces.Contains(v))
                            {
                                continue;
                            }
                            
                            TerrainPlantPlaces.Add(v);
                            tmpCont--;
                        }
                    }
                }
            }
        }
    }

    private void CreateMapTrees()
    {
        int tmpCont = 0;
        for (int i = 0; i < Witdh / Fac; i++)
        {
            for (int j = 0; j < Height / Fac; j++)
            {
                for (int i2 = ((i) * Fac); i2 < ((i) * Fac) + Fac; i2++)
                {
                    for (int j2 = ((j) * Fac); j2 < ((j) * Fac) + Fac; j2++)
                    {
                        if (i2 == 0 || j2 == 0 || i2 == Witdh - 1 || j2 == Height - 1)
                        {
                            continue;
                        }
                        if (TRandom.Random01() <= 0.0865f)
                        {
                            tmpCont++;
                        }
                        if (tmpCont > 0)
                        {
                            var v = new Vector2Int(i2, j2);
                            // A tree is refused when any of the eight surrounding cells already
                            // holds a tree, so no two trees touch, even diagonally.
                            if (!CheckSourounding(TerrainTreePlaces, v))
                            {
                                continue;
                            }
                            TerrainTreePlaces.Add(v);
                            tmpCont--;
                        }
                    }
                }
            }
        }
    }

    private void CreateMapRocks()
    {
        int tmpCont = 0;
        for (int i = 0; i < Witdh / Fac; i++)
        {
            for (int j = 0; j < Height / Fac; j++)
            {
                for (int i2 = ((i) * Fac); i2 < ((i) * Fac) + Fac; i2++)
                {
                    for (int j2 = ((j) * Fac); j2 < ((j) * Fac) + Fac; j2++)
                    {
                        if (i2 == 0 || j2 == 0 || i2 == Witdh - 1 || j2 == Height - 1)
                        {
                            continue;
                        }
                        if (TRandom.Random01() <= 0.01f)
                        {
                            tmpCont++;
                        }
                        if (tmpCont > 0)
                        {
                            var v = new Vector2Int(i2, j2);
                            // Rocks only avoid tree cells themselves, so a rock may sit right
                            // beside a tree or another rock.
                            if (TerrainTreePlaces.Contains(v))
                            {
                                continue;
                            }
                            TerrainRockPlaces.Add(v);
                            tmpCont--;
                        }
                    }
                }
            }
        }
    }
    private void CreateMapTreesFallen()
    {
        int tmpCont = 0;
        for (int i = 0; i < Witdh / Fac; i++)
        {
            for (int j = 0; j < Height / Fac; j++)
            {
                for (int i2 = ((i) * Fac); i2 < ((i) * Fac) + Fac; i2++)
                {
                    for (int j2 = ((j) * Fac); j2 < ((j) * Fac) + Fac; j2++)
                    {
                        if (i2 == 0 || j2 == 0 || i2 == Witdh - 1 || j2 == Height - 1)
                        {
                            continue;
                        }
                        if (TRandom.Random01() <= 0.01f)
                        {
                            tmpCont++;
                        }
                        if (tmpCont > 0)
                        {
                            var v = new Vector2Int(i2, j2);
                            // Fallen trees avoid tree and rock cells and also need a tree-free
                            // ring of eight neighbours, though they may still touch rocks or each
                            // other.
                            if (TerrainTreePlaces.Contains(v))
                            {
                                continue;
                            }
                            if (TerrainRockPlaces.Contains(v))
                            {
                                continue;
                            }
                            if (!CheckSourounding(TerrainTreePlaces, v))
                            {
                                continue;
                            }
                            TerrainTreeFallenPlaces.Add(v);
                            tmpCont--;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns true when none of the eight cells around v is in ts. It does not check v itself, so
    /// a caller that must also avoid v has to test it separately.
    /// </summary>
    private bool CheckSourounding(HashSet<Vector2Int> ts, Vector2Int v)
    {
        if (ts.Contains(new Vector2Int(v.x - 1, v.y)))
        {
            return false;
        }
        if (ts.Contains(new Vector2Int(v.x + 1, v.y)))
        {
            return false;
        }
        if (ts.Contains(new Vector2Int(v.x, v.y - 1)))
        {
            return false;
        }
        if (ts.Contains(new Vector2Int(v.x, v.y + 1)))
        {
            return false;
        }
        if (ts.Contains(new Vector2Int(v.x - 1, v.y - 1)))
        {
            return false;
        }
        if (ts.Contains(new Vector2Int(v.x - 1, v.y + 1)))
        {
            return false;
        }
        if (ts.Contains(new Vector2Int(v.x + 1, v.y + 1)))
        {
            return false;
        }
        if (ts.Contains(new Vector2Int(v.x + 1, v.y - 1)))
        {
            return false;
        }
        
        return true;
    }
}
