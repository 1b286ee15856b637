/*
 * Serializable struct of a TerrainBlock, a Unity Color and an Int32 value.
 */
using System;
using UnityEngine;

[Serializable]
public struct TerrainZoneVisualize
{
    public TerrainBlock TerrainBlock;
    public Color Color;
    public Int32 Value;
}
