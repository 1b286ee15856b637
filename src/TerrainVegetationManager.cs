/*
 * Manages the materials of terrain plants, grass and trees, and the vegetation state that is saved
 * with the game. Loader coroutines gather materials from the item database into static lists. Wind
 * values, color maps, view ranges and world sizes are then pushed to every listed material and
 * passed on to TerrainTreeTransparentManager. The static TerrainVegetationMap and
 * TerrainVegetationPlacer are saved, loaded, cleared and reinitialized together. On the server,
 * UpdateTerrainVegetationManager polls the placer's timers, spawns a tree or plant on a chosen
 * block, and removes that block from the placer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TerrainVegetationManager : MonoBehaviour
{
    /// <summary>
    /// Source for the plant color map, which plants, grass and the terrain block material all
    /// sample.
    /// </summary>
    [SerializeField] public Texture2D texTextMap;
    public TerrainTexColorMap TerrainTexColorMapPlants = new TerrainTexColorMap();
    public TerrainTexColorMap TerrainTexColorMapTrees = new TerrainTexColorMap();
    /// <summary>
    /// Private, so only this class fills it (LoadPlantsFromItemLoader); every material-wide setter
    /// here loops over it.
    /// </summary>
    private static List<Material> TerrainPlantMaterials = new List<Material>();
    public static List<Material> TerrainGrassMaterials = new List<Material>();
    public static List<Material> TerrainTreeMaterials = new List<Material>();
    public static TerrainVegetationMap TerrainVegetationMap = new TerrainVegetationMap();
    public static TerrainVegetationPlacer TerrainVegetationPlacer = new TerrainVegetationPlacer();

    public void Init()
    {
        // Only affects materials already in the lists, so the loader coroutines have to run first
        // for this to change anything.
        ResetPlantViewRange();
    }

    public static void Load(SaveTerrainVegetationManager save)
    {
        TerrainVegetationMap.Load(save.SaveTerrainVegetationMap);
        TerrainVegetationPlacer.Load(save.SaveTerrainVegetationPlacer);
    }
    public static SaveTerrainVegetationManager Save()
    {
        SaveTerrainVegetationManager save = new SaveTerrainVegetationManager();
        save.SaveTerrainVegetationMap = TerrainVegetationMap.Save();
        save.SaveTerrainVegetationPlacer = TerrainVegetationPlacer.Save();
        return save;
    }
    public static void DestroyAll()
    {
        TerrainVegetationMap.DestroyAll();
        TerrainVegetationPlacer.DestroyAll();
    }
    public static void ReInit(TerrainMap terrainMap, int random)
    {
        // Rebuilds the map from the terrain map and the random value, then restarts both placer
        // timers from the current game time. The placer's block sets are emptied by DestroyAll,
        // not here.
        TerrainVegetationMap.ReInit(terrainMap, random);
        TerrainVegetationPlacer.InitNewGame();
    }

    public static void UpdateTerrainVegetationManager()
    {
        // Materials are updated on every peer; only the server goes on to spawn vegetation.
        UpdateMaterials();
        if (!NTSettings.IsServer())
        {
            return;
        }
        // The timer check fires once per expiry and restarts the timer. If no block is valid at
        // that moment, that attempt is lost until the next expiry.
        if (TerrainVegetationPlacer.CheckTerrainTree())
        {
            TerrainBlock treeBlock = TerrainVegetationPlacer.TryGetTreeBlock();
            if (treeBlock != null)
            {
                MainManager.TerrainManager.TerrainTreeManager.SpawnTreeServer(treeBlock);
                // Removing the block keeps it from being picked again.
                TerrainVegetationPlacer.RemoveTreeEntry(treeBlock);
            }
        }
        if (TerrainVegetationPlacer.CheckTerrainPlant())
        {
            TerrainBlock plantBlock = TerrainVegetationPlacer.TryGetPlantBlock();
            if (plantBlock != null)
            {
                // Each free-growing plant gets weight 1, so the pick is uniform among them.
                TChance.Clear();
                foreach (ItemTerrainPlant itemTerrainPlant in TerrainPlantManager.ItemTerrainPlantsFreeGrowing)
                {
                    TChance.AddTProbability(itemTerrainPlant.PSIItem.ID, 1f);
                }
                TChance.Calculate();
                // If the lookup gives null, nothing spawns and the block stays in the placer for a
                // later attempt.
                ItemTerrainPlant itemTerrainPlant1 = ItemDataBase.GetItemByID<ItemTerrainPlant>((int)TChance.GetWithProbability());
                if (itemTerrainPlant1 != null)
                {
                    MainManager.TerrainManager.TerrainPlantManager.NTTerrainPlantSpawnBlockServer(plantBlock, itemTerrainPlant1);
                    TerrainVegetationPlacer.RemovePlantEntry(plantBlock);
                    TChance.Clear();
                }
            }
        }
    }

    /// <summary>
    /// Coroutine that gathers every tree material in one pass and then yields once.
    /// </summary>
    public static IEnumerator LoadTreesFromItemLoader()
    {
        List<Item> items = ItemDataBase.GetSpecificItemListSL(new System.Type[] { typeof(ItemTerrainTree) });
        foreach (Item item in items)
        {
            TerrainTreeMaterials.Add(((ItemTerrainTree)item).PSITerrainTree.MatTree);
        }
        yield return null;
    }

    public static IEnumerator LoadPlantsFromItemLoader()
    {
        List<Item> items = ItemDataBase.GetSpecificItemListSL(new System.Type[] { typeof(ItemTerrainPlant) });
        foreach (Item item in items)
        {
            TerrainPlantMaterials.Add(((ItemTerrainPlant)item).PSITerrainPlant.MatPlant);
        }
        // Yielding the inner IEnumerator runs the grass reload as a nested coroutine before this
        // one finishes.
        yield return ReloadGrassShader();
    }
    /// <summary>
    /// Arrays built by the last reload, kept so the next reload can destroy them.
    /// </summary>
    private static List<Texture2DArray> texArrays = new List<Texture2DArray>();
    public static IEnumerator ReloadGrassShader()
    {
        // DestroyImmediate frees the previous GPU arrays before new ones are built.
        foreach (Texture2DArray oldArray in texArrays)
        {
            DestroyImmediate(oldArray);
        }
        texArrays.Clear();
        List<Item> items = ItemDataBase.GetSpecificItemListSL(new System.Type[] { typeof(ItemTerrainGrass) });
        foreach (Item item in items)
        {
            TerrainGrassMaterials.Add(((ItemTerrainGrass)item).PSITerrainGrass.MatPlant);
           
            if (item is ItemTerrainGrass)
            {
                // Each grass item keeps its own array; the arrays of an earlier reload are freed
                // when the next reload starts.
                ItemTerrainGrass ps = (ItemTerrainGrass)item;
                
                // Fixed 256x128 array with one layer per grass texture, RGBA32, with mipmaps and
                // not linear. SetPixels needs exactly 256*128 = 32768 pixels, so every source
                // texture must be that size and readable.
                Texture2DArray texArray = new Texture2DArray(256, 128, ps.PSITerrainGrass.Textures.Count, TextureFormat.RGBA32, true, false);
                texArray.filterMode = FilterMode.Bilinear;
                texArray.wrapMode = TextureWrapMode.Clamp;
                for (int i = 0; i < ps.PSITerrainGrass.Textures.Count; i++)
                {
                    texArray.SetPixels(ps.PSITerrainGrass.Textures[i].GetPixels(0), i);
                }
                // Apply uploads the layers and, with mipmaps enabled, rebuilds the lower mip
                // levels from level 0.
                texArray.Apply(); 
                ps.PSITerrainGrass.MatPlant.SetTexture("_MainTexArray", texArray);
                texArrays.Add(texArray);
            }
            // Yields after each grass item so the work spreads over frames.
            yield return null;
        }
    }

    /// <summary>
    /// The plant color map is built from texTextMap and goes to the plant, grass and terrain block
    /// materials. The tree color map is built from the terrain map and goes to the tree materials
    /// and the transparent tree manager.
    /// </summary>
    public void CreateColorMaps()
    {
        TerrainTexColorMapPlants.ReInit(texTextMap);
        TerrainTexColorMapTrees.ReInit(TerrainMapManager.TerrainMap.TextureTreeColorMap);

        foreach (Material mat in TerrainPlantMaterials)
        {
            mat.SetTexture("_TerrainTex", TerrainTexColorMapPlants.Texture);
        }
        foreach (Material mat in TerrainGrassMaterials)
        {
            mat.SetTexture("_TerrainTex", TerrainTexColorMapPlants.Texture);
        }
        foreach (Material mat in TerrainTreeMaterials)
        {
            mat.SetTexture("_TerrainTex", TerrainTexColorMapTrees.Texture);
        }
        MainManager.TerrainManager.TerrainTreeTransparentManager.CreateColorMaps(TerrainTexColorMapTrees.Texture);

        MainManager.TerrainManager.TerrainBlockManager.MaterialTerrainBlocks.SetTexture("_TerrainTex", TerrainTexColorMapPlants.Texture);
    }

    /// <summary>
    /// Pushes the wind manager's current values to every material; the transparent manager gets
    /// them too but skips them while its mode is OFF.
    /// </summary>
    private static void UpdateMaterials()
    {
        foreach (Material mat in TerrainPlantMaterials)
        {
            mat.SetFloat("_BendTimeFactor", MainManager.WeatherManager.WindManager.CurrentBendTimeFactor);
            mat.SetFloat("_BendValue", MainManager.WeatherManager.WindManager.CurrentBendFactor);
        }
        foreach (Material mat in TerrainGrassMaterials)
        {
            mat.SetFloat("_BendTimeFactor", MainManager.WeatherManager.WindManager.CurrentBendTimeFactor);
            mat.SetFloat("_BendValue", MainManager.WeatherManager.WindManager.CurrentBendFactor);
        }
        foreach (Material mat in TerrainTreeMaterials)
        {
            mat.SetFloat("_BendTimeFactor", MainManager.WeatherManager.WindManager.CurrentBendTimeFactor);
            mat.SetFloat("_BendValue", MainManager.WeatherManager.WindManager.CurrentBendFactor);
        }
        MainManager.TerrainManager.TerrainTreeTransparentManager.UpdateMaterials();
    }

    public void ResetPlantViewRange()
    {
        foreach (Material mat in TerrainPlantMaterials)
        {
            // The border sits 6 below the view range: a range of 40 gives 34.
            mat.SetFloat("_DistBorder", Settings.PLANT_VIEW_RANGE - 6);
        }
        foreach (Material mat in TerrainGrassMaterials)
        {
            mat.SetFloat("_DistBorder", Settings.GRASS_VIEW_RANGE - 6);
        }
    }

    public void ResetWorldSizes()
    { 
        foreach (Material mat in TerrainPlantMaterials)
        {
            mat.SetVector("_WorldSize", new Vector4(MainManager.TerrainManager.TerrainBlocksSize.x, MainManager.TerrainManager.TerrainBlocksSize.y, MainManager.TerrainManager.TerrainBlocksSize.z, 0));
        }
        foreach (Material mat in TerrainGrassMaterials)
        {
            mat.SetVector("_WorldSize", new Vector4(MainManager.TerrainManager.TerrainBlocksSize.x, MainManager.TerrainManager.TerrainBlocksSize.y, MainManager.TerrainManager.TerrainBlocksSize.z, 0));
        }
        foreach (Material mat in TerrainTreeMaterials)
        {
            mat.SetVector("_WorldSize", new Vector4(MainManager.TerrainManager.TerrainBlocksSize.x, MainManager.TerrainManager.TerrainBlocksSize.y, MainManager.TerrainManager.TerrainBlocksSize.z, 0));
        }
        MainManager.TerrainManager.TerrainTreeTransparentManager.ResetWorldSizes();
    }

    /// <summary>
    /// Writes a fixed dark grey (0.15, full alpha) at (x, y) in the plant color map only; the tree
    /// color map is left as it is.
    /// </summary>
    public void BurnPixelAt(int x, int y)
    {
        TerrainTexColorMapPlants.SetPixelBurnedAt(x, y, new Color(0.15f, 0.15f, 0.15f, 1));
    }

    public void ReInitCMD()
    {
        CreateColorMaps();
    }

}
