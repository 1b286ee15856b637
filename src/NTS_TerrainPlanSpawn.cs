/*
 * Holds the data for spawning one plant on a terrain block: its network identity, the block, the
 * item, rotation, scale, model index and grow time, plus any skill an npc gained (npc id -1 for
 * none).
 */
using System;
using UnityEngine;

/// <summary>
/// Spawn of a plant on a terrain block.
/// </summary>
public struct NTS_TerrainPlanSpawn
{
    public Int64                TimeStamp;
    public NTS_NTIdentity       NTS_NTIdentity;
    public Int32                TerrainBlockID;
    public Int32                ItemID;
    public Single               YRotataion;
    public Vector3              ScaleFactor;
    public Int32                PlantObjectIndex;
    public Single               GrowTime;
    public NTS_NpcSkillSyncInfo NTS_NpcSkillSyncInfo;
}
