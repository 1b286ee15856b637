/*
 * Registers a power cable connector with BuildPowerManager and, on init, load and destroy,
 * rebuilds the cable beneath it. It looks at the block below its own and rebuilds both a placed
 * power cable and a pre power cable that meet that block's top entry. Saving stores no fields.
 */
using UnityEngine;

public class BuildComponentPowerCableMPConnector : BuildComponent
{


    public BuildComponentPowerCableMPConnector()
    {

    }

    public void InitBuildComponentPowerCableMPConnector()
    {
        //Register
        MainManager.BuildingManager.BuildPowerManager.AddPowerCableMPConnector(this);

        RecreatePowerCableMesh();
    }

    public void Load(SaveBuildComponentPowerCableMPConnector save)
    {
        //Register
        MainManager.BuildingManager.BuildPowerManager.AddPowerCableMPConnector(this);

        RecreatePowerCableMesh();
    }

    public override void DestroyBuildComponent(long timeStamp)

    {
        base.DestroyBuildComponent(timeStamp);


        //Deregister
        MainManager.BuildingManager.BuildPowerManager.RemovePowerCableMPConnector(this);

        // Deregistration comes first, so the rebuild runs with the connector already removed from
        // BuildPowerManager.
        RecreatePowerCableMesh();
    }

    /// <summary>
    /// Both lookups use the block below with DIRECTION_TYPE.TOP and are null-checked. Either one,
    /// both or neither may be rebuilt. ReCreateMeshAndRebuild executes chunk recreation
    /// immediately.
    /// </summary>
    private void RecreatePowerCableMesh()

    {
        BuildPowerManager.TerrainBlockPowerCableData dataPWNeighbour = BuildPowerManager.GetTerrainBlockPowerCableDataOfEntry(TF.TerrainBlockBottomBlock(TerrainBlock), BuildingManager.DIRECTION_TYPE.TOP);

        if (dataPWNeighbour != null)
        {
            dataPWNeighbour.BuildComponentPowerCable.ReCreateMeshAndRebuild();
        }

        BuildComponentPrePowerCable bcPWPre = MainManager.BuildingManager.BuildPreManager.GetBuildComponentPrePowerCableAtTerrainBlock(TF.TerrainBlockBottomBlock(TerrainBlock), BuildingManager.DIRECTION_TYPE.TOP);

        if (bcPWPre != null)
        {
            bcPWPre.ReCreateMeshAndRebuild();
        }
    }

    /// <summary>
    /// The save carries no data; Load ignores its argument apart from registering.
    /// </summary>
    public SaveBuildComponentPowerCableMPConnector Save()
    {
        return new SaveBuildComponentPowerCableMPConnector() { };
    }


}
