/*
 * Serializable struct holding a TerrainBlock together with an IsValid flag.
 */
using System;
using UnityEngine;

[System.Serializable]
public struct TerrainJobMineBlockInfoSingle
{
    public TerrainBlock TerrainBlock;
    public Boolean IsValid;
}
