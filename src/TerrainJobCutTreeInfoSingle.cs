/*
 * Serializable struct pairing one TerrainBlock with an IsValid flag.
 */
using System;
using UnityEngine;

[System.Serializable]
public struct TerrainJobCutTreeInfoSingle
{
    public TerrainBlock TerrainBlock;
    public Boolean IsValid;
}
