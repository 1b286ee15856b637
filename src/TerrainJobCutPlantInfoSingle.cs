/*
 * Serializable pair of a TerrainBlock and a validity flag.
 */
using System;
using UnityEngine;

[System.Serializable]
public struct TerrainJobCutPlantInfoSingle
{
    public TerrainBlock TerrainBlock;
    public Boolean IsValid;
}
