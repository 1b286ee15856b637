/*
 * Implements a wind turbine generator that collects the terrain blocks of its zone, registers them
 * with the wind turbine manager on init or load, and unregisters them on destroy. The zone is a
 * 2x2 core plus two 5x4 wings, all two levels above the base block and rotated with the component.
 * Every frame the rotor spins about its local x axis.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuildComponentPowerWindTurbine : BuildComponentPowerGenerator
{
    public BuildComponentPowerWindTurbine()
    {

    }

    [SerializeField]
    Transform transformRotator;
    [SerializeField]
    Transform transformRotor;
    float RotorRotation;
    [SerializeField]
    float rotatorSpeed = 90f;

    List<TerrainBlock> terrainBlocksTurbineZone = new List<TerrainBlock>();

    public void InitBuildComponentPowerWindTurbine()
    {
        InitTurbineZoneBlocks();
        MainManager.BuildingManager.BuildWindTurbineManager.AddWindTurbine(this.terrainBlocksTurbineZone, this);

    }

    public void Load(SaveBuildComponentWindTurbine save)
    {
        RotorRotation = save.RotorRotation;
        InitTurbineZoneBlocks();
        MainManager.BuildingManager.BuildWindTurbineManager.AddWindTurbine(this.terrainBlocksTurbineZone, this);
    }

    void InitTurbineZoneBlocks()
    {
        // Cleared first so a repeated call does not append duplicate blocks.
        this.terrainBlocksTurbineZone.Clear();
        // The whole zone lies two block levels above the turbine's base block.
        int yHeigh = this.TerrainBlock.TerrainBlockIndex.y + 2;
        Vector3Int indexCenter = new Vector3Int(this.TerrainBlock.TerrainBlockIndex.x, yHeigh, this.TerrainBlock.TerrainBlockIndex.z);
        // These four entries form the 2x2 core at offsets (0,0,0), (1,0,0), (0,0,-1) and (1,0,-1),
        // each rotated by RotationType.
        this.terrainBlocksTurbineZone.Add(TF.GetTerrainBlockAtIndex(indexCenter + BuildingManager.GetRotatetTerrainBlockIndex(new Vector3Int(0, 0, 0), this.RotationType)));
        this.terrainBlocksTurbineZone.Add(TF.GetTerrainBlockAtIndex(indexCenter + BuildingManager.GetRotatetTerrainBlockIndex(new Vector3Int(1, 0, 0), this.RotationType)));
        this.terrainBlocksTurbineZone.Add(TF.GetTerrainBlockAtIndex(indexCenter + BuildingManager.GetRotatetTerrainBlockIndex(new Vector3Int(0, 0, -1), this.RotationType)));
        this.terrainBlocksTurbineZone.Add(TF.GetTerrainBlockAtIndex(indexCenter + BuildingManager.GetRotatetTerrainBlockIndex(new Vector3Int(1, 0, -1), this.RotationType)));
        // Left
        for (int ihelp0 = 0; ihelp0 < 5; ++ihelp0)
        {
            // The left wing spans x from -1 to -5 and z from 1 to -2, which is 20 blocks. The
            // right wing spans x from 2 to 6, so the list ends with 44 entries.
            for (int ihelp1 = 0; ihelp1 < 4; ++ihelp1)
            {
                this.terrainBlocksTurbineZone.Add(TF.GetTerrainBlockAtIndex(indexCenter + BuildingManager.GetRotatetTerrainBlockIndex(new Vector3Int(- 1 - ihelp0, 0, 1 - ihelp1), this.RotationType)));
            }
        }
        // Right
        for (int ihelp0 = 0; ihelp0 < 5; ++ihelp0)
        {
            for (int ihelp1 = 0; ihelp1 < 4; ++ihelp1)
            {
                this.terrainBlocksTurbineZone.Add(TF.GetTerrainBlockAtIndex(indexCenter + BuildingManager.GetRotatetTerrainBlockIndex(new Vector3Int(2 + ihelp0, 0, 1 - ihelp1), this.RotationType)));
            }
        }
    }

    public override void DestroyBuildComponent(long timeStamp)
    {
        base.DestroyBuildComponent(timeStamp);
        MainManager.BuildingManager.BuildWindTurbineManager.RemoveWindTurbine(this.terrainBlocksTurbineZone, this);
    }

    public override void Update()
    {
        // The rotor angle wraps at -360 to stay in (-360, 0]; for example, -355 minus 10 gives
        // -365, which becomes -5.
        RotorRotation -= (rotatorSpeed * NTTimeManager.DELTA);
        if (RotorRotation <= -360f)
        {
            RotorRotation += 360f;
        }
        Vector3 euler = new Vector3(RotorRotation, 0, 0);
        Quaternion targetRotation = Quaternion.Euler(euler);
        transformRotor.localRotation = targetRotation;
    }

    public SaveBuildComponentWindTurbine Save()
    {
        // Both angles are written as 0, so Load starts the rotor at 0.
        return new SaveBuildComponentWindTurbine
        {
            RotatorRotation = 0,
            RotorRotation = 0
        };
    }

}
