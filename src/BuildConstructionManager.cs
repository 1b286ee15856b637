using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the construction parts (floors, roofs, chimneys) by the block they stand on, so other
/// systems can ask whether a block is taken by a construction, and switches the construction
/// helper view and the NPC assign view of the top bar.
/// </summary>
public class BuildConstructionManager : MonoBehaviour
{
    /// <summary>
    /// Visual helper shown while the construction system is highlighted.
    /// </summary>
    [SerializeField]
    private GameObject goConstructionHelper;

    private Dictionary<TerrainBlock, BuildComponent> constructionZoneTiles = new Dictionary<TerrainBlock, BuildComponent>();

    public bool IsHighLighted { get; private set; }

    /// <summary>
    /// Registers a construction part on its block and on every block it covers.
    /// </summary>
    public void AddBuildComponent(BuildComponent buildComponent)
    {
        if (buildComponent == null || buildComponent.TerrainBlock == null)
        {
            return;
        }
        constructionZoneTiles[buildComponent.TerrainBlock] = buildComponent;
        foreach (TerrainBlock terrainBlock in buildComponent.TerrainBlockBuildResultInfo.TerrainBlocksAffected)
        {
            if (terrainBlock != null)
            {
                constructionZoneTiles[terrainBlock] = buildComponent;
            }
        }
    }

    /// <summary>
    /// The construction part on the block, or null. Parts destroyed since they were registered are
    /// dropped here.
    /// </summary>
    public BuildComponent GetConstructionZoneTileOfDict(TerrainBlock terrainBlock)
    {
        BuildComponent buildComponent;
        if (terrainBlock == null || !constructionZoneTiles.TryGetValue(terrainBlock, out buildComponent))
        {
            return null;
        }
        if (buildComponent == null || StatusController.IsSCDestroyed(buildComponent.BuildComponentStatusController))
        {
            constructionZoneTiles.Remove(terrainBlock);
            return null;
        }
        return buildComponent;
    }

    public void SetHighLighted(bool isHighLighted)
    {
        this.IsHighLighted = isHighLighted;
        if (this.goConstructionHelper != null)
        {
            this.goConstructionHelper.SetActive(isHighLighted);
        }
    }

    /// <summary>
    /// Top bar button: switches the construction helper view on or off.
    /// </summary>
    public void ResetHighLighted()
    {
        Settings.IS_SHOW_CONSTRUCTIONSYSTEM = !Settings.IS_SHOW_CONSTRUCTIONSYSTEM;
        SetHighLighted(Settings.IS_SHOW_CONSTRUCTIONSYSTEM);
    }

    /// <summary>
    /// Top bar button: switches the view of which colonist works where on or off.
    /// </summary>
    public void ResetNpcAssign()
    {
        Settings.NPCASSIGN_MODE = (Settings.NPCASSIGN_MODE == Settings.NPCASSIGNMODE.ON) ? Settings.NPCASSIGNMODE.OFF : Settings.NPCASSIGNMODE.ON;
    }

    public void DestroyAll()
    {
        constructionZoneTiles.Clear();
        SetHighLighted(false);
    }
}
