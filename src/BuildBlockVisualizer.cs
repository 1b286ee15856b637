/*
 * Draws marker objects in the scene for the terrain blocks that a build component or a tree
 * occupies, and can fill a build component's blocked and connector lists from box areas. Because
 * of ExecuteInEditMode, Update also runs in the editor. Each call first hides every marker in the
 * four pools. TryCreateBuildComponentPre and then TryCreateTerrainTree place markers from their
 * linked data, and only after that are the StartDefinedBuild and StartConnectorBuild flags
 * handled. Both linked sources write into the same pools from index 0, so when both are set, the
 * tree's positions overwrite the build component's for the indexes they share. Lists filled by a
 * build request show up on the next Update.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class BuildBlockVisualizer : MonoBehaviour
{
    /// <summary>
    /// Marker pools are used by index, so a pool needs at least as many objects as its data list
    /// has entries, or the extra entries stay unmarked. GOsBlocksBottom marks connector positions.
    /// </summary>
    [SerializeField] public List<GameObject> GOsBlocksBlocked;
    [SerializeField] public List<GameObject> GOsBlocksBottom;
    [SerializeField] public List<GameObject> GOsBlocksWalkable;
    [SerializeField] public List<GameObject> GOsBlocksNpcBuild;
    [SerializeField] public BuildComponentPre LinkedBuildComponentPre;
    [SerializeField] public TerrainTree LinkedTerrainTree;
    /// <summary>
    /// Setting StartDefinedBuild or StartConnectorBuild to true runs its area expansion once on the
    /// next Update. That Update sets the flag back to false before doing any work, so an exception
    /// from the 800 cap does not repeat every frame.
    /// </summary>
    public bool StartDefinedBuild;
    public bool StartConnectorBuild;

    private void Update()
    {
        // Every marker is hidden first, so markers for entries that no longer exist don't stay
        // visible from an earlier frame.
        foreach (var go in GOsBlocksBlocked)
        {
            go.SetActive(false);
        }

        foreach (var go in GOsBlocksBottom)
        {
            go.SetActive(false);
        }

        foreach (var go in GOsBlocksWalkable)
        {
            go.SetActive(false);
        }

        foreach (var go in GOsBlocksNpcBuild)
        {
            go.SetActive(false);
        }

        TryCreateBuildComponentPre();
        TryCreateTerrainTree();

        if (StartDefinedBuild)
        {
            StartDefinedBuild = false;
            // Rebuilds TerrainBlocksBlocked from DefinedBlockedArea, which is read as consecutive
            // pairs of corners (start, end), both included. Example: start (0,0,0) and end (1,0,2)
            // add 2 × 1 × 3 = 6 cells. If end is below start on any axis, that pair adds nothing.
            LinkedBuildComponentPre.TerrainBlockBuildInfo.TerrainBlocksBlocked.Clear();
            var count = 0;
            for (var ix = 0;
                 ix < LinkedBuildComponentPre.TerrainBlockBuildInfo.DefinedBlockedArea.Count;
                 ix += 2)
            {
                Vector3Int start = LinkedBuildComponentPre.TerrainBlockBuildInfo.DefinedBlockedArea[ix];
                Vector3Int end = LinkedBuildComponentPre.TerrainBlockBuildInfo.DefinedBlockedArea[ix + 1];
                // The +1 on each upper bound makes the end corner inclusive.
                for (var x = start.x; x < end.x + 1; x++)
                {
                    for (var y = start.y; y < end.y + 1; y++)
                    {
                        for (var z = start.z; z < end.z + 1; z++)
                        {
                            LinkedBuildComponentPre.TerrainBlockBuildInfo.TerrainBlocksBlocked.Add(
                                new Vector3Int(x, y, z));
                            count++;
                            // The count runs across all pairs. Once more than 800 cells are
                            // produced, the list is emptied before the throw, so a failed build
                            // leaves no partial data.
                            if (count > 800)
                            {
                                LinkedBuildComponentPre.TerrainBlockBuildInfo.TerrainBlocksBlocked.Clear();
                                throw new System.Exception("MAX REACHED " + 800);
                            }
                        }
                    }
                }
            }
        }

        if (StartConnectorBuild)
        {
            StartConnectorBuild = false;
            // Uses the same pairwise box expansion as the blocked build, with the same 800-cell
            // cap. Every cell becomes a connector entry of type FURNITURE in
            // TerrainBlockConnectorInfos.
            LinkedBuildComponentPre.TerrainBlockBuildInfo.TerrainBlockConnectorInfos.Clear();
            var count = 0;
            for (var ix = 0;
                 ix < LinkedBuildComponentPre.TerrainBlockBuildInfo.DefinedConnectorArea.Count;
                 ix += 2)
            {
                Vector3Int start = LinkedBuildComponentPre.TerrainBlockBuildInfo.DefinedConnectorArea[ix];
                Vector3Int end = LinkedBuildComponentPre.TerrainBlockBuildInfo.DefinedConnectorArea[ix + 1];
                for (var x = start.x; x < end.x + 1; x++)
                {
                    for (var y = start.y; y < end.y + 1; y++)
                    {
                        for (var z = start.z; z < end.z + 1; z++)
                        {
                            LinkedBuildComponentPre.TerrainBlockBuildInfo.TerrainBlockConnectorInfos.Add(
                                new TerrainBlockConnectorInfo()
                                {
                                    TerrainBlockConnectorIndex = new Vector3Int(x, y, z),
                                    ConnectorType = BuildComponentBase.CONNECTOR_TYPE.FURNITURE
                                }
                            );
                            count++;
                            if (count > 800)
                            {
                                LinkedBuildComponentPre.TerrainBlockBuildInfo.TerrainBlockConnectorInfos.Clear();
                                throw new System.Exception("MAX REACHED " + 800);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Places markers for the tree's fallen-state block data, relative to the tree's position, and
    /// does nothing when no tree is linked. Each loop stops at the shorter of the data list and its
    /// pool.
    /// </summary>
    private void TryCreateTerrainTree()
    {
        if (LinkedTerrainTree == null)
        {
            return;
        }

        for (var ix = 0;
             ix < LinkedTerrainTree.TerrainBlockBuildInfoFallen.TerrainBlocksBlocked.Count &&
             ix < GOsBlocksBlocked.Count;
             ix++)
        {
            GOsBlocksBlocked[ix].SetActive(true);
            // World position is the owner's position plus the integer block offset, lifted by 0.5
            // on y. For example, owner at (10,0,5) and block (1,2,0) give (11,2.5,5).
            GOsBlocksBlocked[ix].transform.position = LinkedTerrainTree.transform.position +
                                                      (Vector3)
                                                      LinkedTerrainTree.TerrainBlockBuildInfoFallen
                                                          .TerrainBlocksBlocked[ix] +
                                                      new Vector3(0, 0.5f, 0);
        }

        for (var ix = 0;
             ix < LinkedTerrainTree.TerrainBlockBuildInfoFallen.TerrainBlockConnectorInfos.Count &&
             ix < GOsBlocksBottom.Count;
             ix++)
        {
            GOsBlocksBottom[ix].SetActive(true);
            GOsBlocksBottom[ix].transform.position = LinkedTerrainTree.transform.position +
                                                     (Vector3)LinkedTerrainTree.TerrainBlockBuildInfoFallen
                                                         .TerrainBlockConnectorInfos[ix].TerrainBlockConnectorIndex +
                                                     new Vector3(0, 0.5f, 0);
        }

        for (var ix = 0;
             ix < LinkedTerrainTree.TerrainBlockBuildInfoFallen.TerrainBlocksWalkable.Count &&
             ix < GOsBlocksWalkable.Count;
             ix++)
        {
            GOsBlocksWalkable[ix].SetActive(true);
            GOsBlocksWalkable[ix].transform.position = LinkedTerrainTree.transform.position +
                                                       (Vector3)
                                                       LinkedTerrainTree.TerrainBlockBuildInfoFallen
                                                           .TerrainBlocksWalkable[ix] +
                                                       new Vector3(0, 0.5f, 0);
        }

        for (var ix = 0;
             ix < LinkedTerrainTree.TerrainBlockBuildInfoFallen.TerrainBlocksNpcBuild.Count &&
             ix < GOsBlocksNpcBuild.Count;
             ix++)
        {
            GOsBlocksNpcBuild[ix].SetActive(true);
            GOsBlocksNpcBuild[ix].transform.position = LinkedTerrainTree.transform.position +
                                                       (Vector3)
                                                       LinkedTerrainTree.TerrainBlockBuildInfoFallen
                                                           .TerrainBlocksNpcBuild[ix] +
                                                       new Vector3(0, 0.5f, 0);
        }
    }

    /// <summary>
    /// Places markers the same way as TryCreateTerrainTree, but for the linked build component's
    /// TerrainBlockBuildInfo. It runs first in Update, so the tree's markers, placed after it, win
    /// in shared pool slots.
    /// </summary>
    private void TryCreateBuildComponentPre()
    {
        if (LinkedBuildComponentPre == null)
        {
            return;
        }

        for (var ix = 0;
             ix < LinkedBuildComponentPre.TerrainBlockBuildInfo.TerrainBlocksBlocked.Count && ix < GOsBlocksBlocked.Count;
             ix++)
        {
            GOsBlocksBlocked[ix].SetActive(true);
            GOsBlocksBlocked[ix].transform.position = LinkedBuildComponentPre.transform.position +
                                                      (Vector3)
                                                      LinkedBuildComponentPre.TerrainBlockBuildInfo
                                                          .TerrainBlocksBlocked[ix] +
                                                      new Vector3(0, 0.5f, 0);
        }

        // Connector entries are marked with the bottom pool at their TerrainBlockConnectorIndex.
        for (var ix = 0;
             ix < LinkedBuildComponentPre.TerrainBlockBuildInfo.TerrainBlockConnectorInfos.Count &&
             ix < GOsBlocksBottom.Count;
             ix++)
        {
            GOsBlocksBottom[ix].SetActive(true);
            GOsBlocksBottom[ix].transform.position = LinkedBuildComponentPre.transform.position +
                                                     (Vector3)LinkedBuildComponentPre.TerrainBlockBuildInfo
                                                         .TerrainBlockConnectorInfos[ix].TerrainBlockConnectorIndex +
                                                     new Vector3(0, 0.5f, 0);
        }

        for (var ix = 0;
             ix < LinkedBuildComponentPre.TerrainBlockBuildInfo.TerrainBlocksWalkable.Count &&
             ix < GOsBlocksWalkable.Count;
             ix++)
        {
            GOsBlocksWalkable[ix].SetActive(true);
            GOsBlocksWalkable[ix].transform.position = LinkedBuildComponentPre.transform.position +
                                                       (Vector3)
                                                       LinkedBuildComponentPre.TerrainBlockBuildInfo
                                                           .TerrainBlocksWalkable[ix] +
                                                       new Vector3(0, 0.5f, 0);
        }

        for (var ix = 0;
             ix < LinkedBuildComponentPre.TerrainBlockBuildInfo.TerrainBlocksNpcBuild.Count &&
             ix < GOsBlocksNpcBuild.Count;
             ix++)
        {
            GOsBlocksNpcBuild[ix].SetActive(true);
            GOsBlocksNpcBuild[ix].transform.position = LinkedBuildComponentPre.transform.position +
                                                       (Vector3)
                                                       LinkedBuildComponentPre.TerrainBlockBuildInfo
                                                           .TerrainBlocksNpcBuild[ix] +
                                                       new Vector3(0, 0.5f, 0);
        }
    }
}
