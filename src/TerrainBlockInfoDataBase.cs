using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Records what sits on each terrain block: the objects registered there (build components,
/// trees, rocks, ...), the connector each one offers on that block, and whether the block is
/// blocked for walking and building. Blocks with nothing registered have no record.
/// </summary>
public class TerrainBlockInfoDataBase : MonoBehaviour
{
    private class TerrainBlockInfo
    {
        public List<object> Entries = new List<object>(2);
        public List<BuildComponentBase.CONNECTOR_TYPE> ConnectorTypes = new List<BuildComponentBase.CONNECTOR_TYPE>(2);
        public bool IsBlocked;
    }

    private Dictionary<TerrainBlock, TerrainBlockInfo> terrainBlockInfos = new Dictionary<TerrainBlock, TerrainBlockInfo>();

    /// <summary>
    /// Registers an object on a block, once; connectorType is the connection it offers there
    /// (NULL for objects without one, like trees and rocks).
    /// </summary>
    public void AddEntry(TerrainBlock terrainBlock, object entry, BuildComponentBase.CONNECTOR_TYPE connectorType = BuildComponentBase.CONNECTOR_TYPE.NULL)
    {
        if (terrainBlock == null || entry == null)
        {
            return;
        }

        TerrainBlockInfo terrainBlockInfo;
        if (!terrainBlockInfos.TryGetValue(terrainBlock, out terrainBlockInfo))
        {
            terrainBlockInfo = new TerrainBlockInfo();
            terrainBlockInfos.Add(terrainBlock, terrainBlockInfo);
        }

        if (terrainBlockInfo.Entries.Contains(entry))
        {
            return;
        }
        terrainBlockInfo.Entries.Add(entry);
        terrainBlockInfo.ConnectorTypes.Add(connectorType);
    }

    /// <summary>
    /// Removing the last object drops the block's record, and with it the blocked flag.
    /// </summary>
    public void RemoveEntry(TerrainBlock terrainBlock, object entry)
    {
        TerrainBlockInfo terrainBlockInfo;
        if (terrainBlock == null || !terrainBlockInfos.TryGetValue(terrainBlock, out terrainBlockInfo))
        {
            return;
        }

        int index = terrainBlockInfo.Entries.IndexOf(entry);
        if (index < 0)
        {
            return;
        }
        terrainBlockInfo.Entries.RemoveAt(index);
        terrainBlockInfo.ConnectorTypes.RemoveAt(index);

        if (terrainBlockInfo.Entries.Count == 0)
        {
            terrainBlockInfos.Remove(terrainBlock);
        }
    }

    /// <summary>
    /// Marks a block as blocked. A block without a record gets one, so the flag can be set before
    /// anything is registered there.
    /// </summary>
    public void SetIsBlockedTerrainBlock(TerrainBlock terrainBlock, bool isBlocked)
    {
        if (terrainBlock == null)
        {
            return;
        }

        TerrainBlockInfo terrainBlockInfo;
        if (!terrainBlockInfos.TryGetValue(terrainBlock, out terrainBlockInfo))
        {
            if (!isBlocked)
            {
                return;
            }
            terrainBlockInfo = new TerrainBlockInfo();
            terrainBlockInfos.Add(terrainBlock, terrainBlockInfo);
        }
        terrainBlockInfo.IsBlocked = isBlocked;

        if (!isBlocked && terrainBlockInfo.Entries.Count == 0)
        {
            terrainBlockInfos.Remove(terrainBlock);
        }
    }

    public bool IsBlockedTerrainBlock(TerrainBlock terrainBlock)
    {
        TerrainBlockInfo terrainBlockInfo;
        return terrainBlock != null && terrainBlockInfos.TryGetValue(terrainBlock, out terrainBlockInfo) && terrainBlockInfo.IsBlocked;
    }

    /// <summary>
    /// True when any object is registered on the block.
    /// </summary>
    public bool ContainsTerrainBlockAnything(TerrainBlock terrainBlock)
    {
        TerrainBlockInfo terrainBlockInfo;
        return terrainBlock != null && terrainBlockInfos.TryGetValue(terrainBlock, out terrainBlockInfo) && terrainBlockInfo.Entries.Count > 0;
    }

    /// <summary>
    /// The first object on the block that is a T or derives from it; null when there is none.
    /// </summary>
    public T GetEntryAsType<T>(TerrainBlock terrainBlock) where T : class
    {
        TerrainBlockInfo terrainBlockInfo;
        if (terrainBlock == null || !terrainBlockInfos.TryGetValue(terrainBlock, out terrainBlockInfo))
        {
            return null;
        }
        foreach (object entry in terrainBlockInfo.Entries)
        {
            T t = entry as T;
            if (t != null)
            {
                return t;
            }
        }
        return null;
    }

    /// <summary>
    /// The first object on the block whose type is exactly T, so derived kinds do not match.
    /// </summary>
    public T GetEntryOfType<T>(TerrainBlock terrainBlock) where T : class
    {
        TerrainBlockInfo terrainBlockInfo;
        if (terrainBlock == null || !terrainBlockInfos.TryGetValue(terrainBlock, out terrainBlockInfo))
        {
            return null;
        }
        foreach (object entry in terrainBlockInfo.Entries)
        {
            if (entry.GetType() == typeof(T))
            {
                return (T)entry;
            }
        }
        return null;
    }

    public BuildComponentPre IsBlockByAnyBuildComponentPre(TerrainBlock terrainBlock)
    {
        return GetEntryAsType<BuildComponentPre>(terrainBlock);
    }

    /// <summary>
    /// The connector that an object other than ignore offers on the block; NULL when none does.
    /// </summary>
    public BuildComponentBase.CONNECTOR_TYPE IsConnectorTerrainBlock(TerrainBlock terrainBlock, object ignore)
    {
        TerrainBlockInfo terrainBlockInfo;
        if (terrainBlock == null || !terrainBlockInfos.TryGetValue(terrainBlock, out terrainBlockInfo))
        {
            return BuildComponentBase.CONNECTOR_TYPE.NULL;
        }
        for (int i = 0; i < terrainBlockInfo.Entries.Count; i++)
        {
            if (terrainBlockInfo.Entries[i] == ignore || terrainBlockInfo.ConnectorTypes[i] == BuildComponentBase.CONNECTOR_TYPE.NULL)
            {
                continue;
            }
            return terrainBlockInfo.ConnectorTypes[i];
        }
        return BuildComponentBase.CONNECTOR_TYPE.NULL;
    }

    public void DestroyAll()
    {
        terrainBlockInfos.Clear();
    }
}
