using System;
using UnityEngine;

/// <summary>
/// Coordinates of a terrain block.
/// </summary>
public struct NTS_TerrainBlock
{
    public Int16 X;
    public Int16 Y;
    public Int16 Z;
}
