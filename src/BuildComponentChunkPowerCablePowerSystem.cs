/*
 * Holds the normal and highlighted cable materials and maps each terrain chunk to its power-cable
 * build chunk, for use as a per-chunk lookup.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuildComponentChunkPowerCablePowerSystem : BuildComponentChunkTotal
{
    public Material MaterialN;

    public Material MaterialH;

    public Dictionary<TerrainChunk3Y, BuildComponentChunkPowerCable> BuildComponentChunksPowerCable = new Dictionary<TerrainChunk3Y, BuildComponentChunkPowerCable>();

    public BuildComponentChunkPowerCablePowerSystem()
    {
    }
}
