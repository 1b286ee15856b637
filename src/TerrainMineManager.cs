using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Which marked blocks can be seen while the world is cut open at a cave layer
/// (TransparentLayerManager.CAVE_TRANSPARENT_LAYER, counted in chunk rows of CHUNK_SIZE3Y blocks):
/// blocks of rows above the shown layer are cut away, so their previews are hidden. Used by the
/// destroy previews of DestroyBuildComponentsInfoTotal.
/// </summary>
public class TerrainMineManager : MonoBehaviour
{
    /// <summary>
    /// Previews that are hidden keep their entry with this colour, so the mesh builder leaves them
    /// out.
    /// </summary>
    public static readonly Color COLOR_HIDDEN = new Color(0f, 0f, 0f, 0f);

    /// <summary>
    /// Blocks whose preview is hidden at the moment; rebuilt with each preview.
    /// </summary>
    public HashSet<TerrainBlock> TerrainBlocksHidden = new HashSet<TerrainBlock>();

    public void Init()
    {
        TerrainBlocksHidden.Clear();
    }

    /// <summary>
    /// True when the block lies in a chunk row above the shown cave layer.
    /// </summary>
    public static bool IsTerrainBlockCutAway(TerrainBlock terrainBlock)
    {
        if (terrainBlock == null)
        {
            return true;
        }
        int chunkRow = terrainBlock.TerrainBlockIndex.y / TerrainManager.CHUNK_SIZE3Y;
        return chunkRow > TransparentLayerManager.CAVE_TRANSPARENT_LAYER;
    }

    /// <summary>
    /// Hides the preview of a block that is cut away, and of a block whose block above carries a
    /// visible preview too (the upper one covers it). The colour of a visible preview keeps its
    /// alpha.
    /// </summary>
    public void RecalculateVisibility(ref TerrainBlockVisualize terrainBlockVisualize, Dictionary<TerrainBlock, TerrainBlockVisualize> terrainBlocksVisualizeDict)
    {
        TerrainBlock terrainBlock = terrainBlockVisualize.TerrainBlock;
        bool isHidden = IsTerrainBlockCutAway(terrainBlock);

        if (!isHidden)
        {
            TerrainBlock terrainBlockTop = TF.TerrainBlockTopBlock(terrainBlock);
            isHidden = terrainBlockTop != null
                && terrainBlocksVisualizeDict.ContainsKey(terrainBlockTop)
                && !IsTerrainBlockCutAway(terrainBlockTop);
        }

        if (isHidden)
        {
            terrainBlockVisualize.Color = COLOR_HIDDEN;
            TerrainBlocksHidden.Add(terrainBlock);
        }
        else
        {
            TerrainBlocksHidden.Remove(terrainBlock);
        }
    }

    /// <summary>
    /// A power cable cut away by the cave layer is shown with all four connectors closed, like an
    /// empty cable position, so no open cable end points into the hidden rows.
    /// </summary>
    public void RecheckVisibilitySingle(ref BuildPowerCableInfoSingle buildPowerCableInfoSingle)
    {
        if (!IsTerrainBlockCutAway(buildPowerCableInfoSingle.TerrainBlock))
        {
            TerrainBlocksHidden.Remove(buildPowerCableInfoSingle.TerrainBlock);
            return;
        }

        PowerCableConnectorInfo connectors = buildPowerCableInfoSingle.PowerCableConnectorInfo;
        connectors.ConnectorTypeF = BuildComponentPowerCable.PC_CONNECTOR_TYPE.STRAIGHT_CLOSED;
        connectors.ConnectorTypeR = BuildComponentPowerCable.PC_CONNECTOR_TYPE.STRAIGHT_CLOSED;
        connectors.ConnectorTypeB = BuildComponentPowerCable.PC_CONNECTOR_TYPE.STRAIGHT_CLOSED;
        connectors.ConnectorTypeL = BuildComponentPowerCable.PC_CONNECTOR_TYPE.STRAIGHT_CLOSED;
        buildPowerCableInfoSingle.PowerCableConnectorInfo = connectors;
        if (buildPowerCableInfoSingle.TerrainBlock != null)
        {
            TerrainBlocksHidden.Add(buildPowerCableInfoSingle.TerrainBlock);
        }
    }

    /// <summary>
    /// Before a change to another world (run as a step of MainManager.DestroyWorld).
    /// </summary>
    public IEnumerator DestroyAll()
    {
        TerrainBlocksHidden.Clear();
        yield return null;
    }
}
