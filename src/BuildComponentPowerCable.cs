/*
 * Manages a placed power cable whose shape is held in a BuildPowerCableInfoSingle that BMF
 * recalculates. The visible mesh is produced by registering with BuildMeshManager and queuing
 * terrain chunk recreation, while the component itself owns only a collider and a highlight mesh.
 * PreInit installs the caller's info. A full placement then registers the cable, queues its chunk,
 * recalculates neighbours, rebuilds the collider and updates grass. Loading is split into a
 * registration step and a later recalculation step. WALLUP cables take the block below their own
 * block for mesh and transparency. Static helpers map connector and mid types to mesh planes.
 */
using System;
using UnityEngine;

public class BuildComponentPowerCable : BuildComponent
{
    public enum TYPE { NORMAL, WALLUP }

    /// <summary>
    /// Most pieces come in _OPEN/_CLOSED pairs. NULL, and any value not listed in
    /// GetRightMeshPlaneFromConnectorType, resolves to MeshPlanePowerCable_Null.
    /// </summary>
    public enum PC_CONNECTOR_TYPE { NULL, STRAIGHT_OPEN, STRAIGHT_CLOSED, SHORT_OPEN, SHORT_CLOSED, CORNERDOWN_OPEN, CORNERDOWN_CLOSED, CORNERUP_OPEN, CORNERUP_CLOSED, WALL_SLOT,
        STRAIGHT_WALLUP_OPEN,STRAIGHT_WALLUP_CLOSED,STRAIGHT_WALLDOWN_OPEN,STRAIGHT_WALLDOWN_CLOSED, WALLUP_UP_OPEN, WALLUP_UP_CLOSED, WALLUP_DOWN_OPEN, WALLUP_DOWN_CLOSED
    }

    /// <summary>
    /// NULL and any unlisted value resolve to MeshPlanePowerCable_Null in
    /// GetRightMeshPlaneFromMidType.
    /// </summary>
    public enum PC_MID_TYPE { NULL, SINGLE, STRAIGHT, CORNER, TRI, ALL, WALL_UP, WALL_DOWN, WALL_UPDOWN }

    public enum PC_LEVEL_TYPE { UP,MID,DOWN}

    [SerializeField]
    public MeshCollider MeshCollider;

    [SerializeField]
    public Material MaterialBuildComponentPowerCable;
    [SerializeField]
    public Material MaterialBuildComponentPowerCableH;

    //High Light Mesh
    [SerializeField]
    public MeshFilter MeshFilterHighLight;
    [SerializeField]
    public MeshRenderer MeshRendererHighLight;

    /// <summary>
    /// The block whose mesh carries this cable. It is set in both Init and Load, and for WALLUP
    /// cables it is the block below TerrainBlock.
    /// </summary>
    public TerrainBlock TerrainBlockMesh;

    public BuildComponentPowerCable()
    {
        // Gives the field a non-null value before PreInitBuildComponentPowerCable installs the
        // caller's info.
        this.BuildPowerCableInfoSingle = new BuildPowerCableInfoSingle();
    }

    public void PreInitBuildComponentPowerCable(BuildPowerCableInfoSingle buildPowerCableInfoSingle)
    {
        // Stamps this component's terrain block and the item's offset onto the info, so that the
        // BMF and grass calls made afterwards see them.
        BuildPowerCableInfoSingle = buildPowerCableInfoSingle;
        BuildPowerCableInfoSingle.TerrainBlock = TerrainBlock;
        BuildPowerCableInfoSingle.OffSet = ItemBuildComponent.PSIBuildGeneral.OffSet;
    }

    public void InitBuildComponentPowerCable()
    {
        // Resolved first because a WALLUP cable's mesh belongs to the block below.
        TerrainBlockMesh = GetMeshTerrainBlock(TerrainBlock, BuildPowerCableInfoSingle);

        // The collider gets its own new Mesh rather than an asset mesh; RecreateMeshCollider
        // receives this collider later in the method.
        MeshCollider.sharedMesh = new Mesh();

        // The info is passed by ref and recalculated before registration and the neighbour pass,
        // so both of those work from the updated shape.
        BMF.RecaluclateBuildPowerCableInfoSingle(ref BuildPowerCableInfoSingle, false);

        //Register at MeshManager
        MainManager.BuildingManager.BuildMeshManager.AddBuildComponent(this);

        //Recreate visible Mesh
        TerrainMeshChunkRecreator.TryAddMeshChunkToRecreate(this);

        //Recalculate neighbours
        BMF.RecalculateNeighbourPowerCableMeshes(BuildPowerCableInfoSingle);

        // The collider and highlight are rebuilt only after the neighbours have been recalculated.
        BMF.RecreateMeshCollider(BuildPowerCableInfoSingle, MeshCollider, MeshFilterHighLight);

        //Update grasses
        TerrainGrassManager.TryUpdateGrassFromPowerCable(BuildPowerCableInfoSingle, true);

        // Chooses the collider layer for the current transparency state.
        ResetTransparency();
    }

    /// <summary>
    /// Only the first load phase: it registers the cable and updates grass, but does no
    /// recalculation, neighbour pass or collider rebuild. The collider keeps its empty mesh until
    /// LoadBuildComponentPowerCableMeshReCreation runs.
    /// </summary>
    public void LoadBuildComponentPowerCable()
    {

        TerrainBlockMesh = GetMeshTerrainBlock(TerrainBlock, BuildPowerCableInfoSingle);


        MeshCollider.sharedMesh = new Mesh();

        //Register at MeshManager
        MainManager.BuildingManager.BuildMeshManager.AddBuildComponent(this);

        //Update grasses
        TerrainGrassManager.TryUpdateGrassFromPowerCable(BuildPowerCableInfoSingle, true);

    }

    /// <summary>
    /// Second load phase. It recalculates the shape and rebuilds the collider, but neither queues
    /// the chunk nor touches neighbours.
    /// </summary>
    public void LoadBuildComponentPowerCableMeshReCreation()
    {
        BMF.RecaluclateBuildPowerCableInfoSingle(ref BuildPowerCableInfoSingle, false);

        BMF.RecreateMeshCollider(BuildPowerCableInfoSingle, MeshCollider, MeshFilterHighLight);

        //Update grasses
        TerrainGrassManager.TryUpdateGrassFromPowerCable(BuildPowerCableInfoSingle, true);
    }

    /// <summary>
    /// Recalculates the shape and the neighbours and queues the chunk, leaving the collider as it
    /// is.
    /// </summary>
    public void RecreateFromRemoveTerrainBlock()
    {
        BMF.RecaluclateBuildPowerCableInfoSingle(ref BuildPowerCableInfoSingle, false);

        //Recalculate neighbours
        BMF.RecalculateNeighbourPowerCableMeshes(BuildPowerCableInfoSingle);

        TerrainMeshChunkRecreator.TryAddMeshChunkToRecreate(this);
    }

    /// <summary>
    /// Assigning to the parameter has no effect outside the method; only the returned block
    /// matters.
    /// </summary>
    public static TerrainBlock GetMeshTerrainBlock(TerrainBlock terrainBlock, BuildPowerCableInfoSingle b)

    {
        if (b.Type == TYPE.WALLUP)
        {
            return terrainBlock = TF.TerrainBlockBottomBlock(terrainBlock);
        }
        return terrainBlock;
    }

    /// <summary>
    /// Deregistering before the neighbour pass means that pass, and the queued chunk rebuild, run
    /// with this cable already removed from BuildMeshManager. Grass is updated with false here,
    /// against true on placement.
    /// </summary>
    public override void DestroyBuildComponent(long timeStamp)

    {
        base.DestroyBuildComponent(timeStamp);

        //Deregister at MeshManager
        MainManager.BuildingManager.BuildMeshManager.RemoveBuildComponent(this);

        //Recreate Mesh
        TerrainMeshChunkRecreator.TryAddMeshChunkToRecreate(this);

        //Recalculate neighbours
        BMF.RecalculateNeighbourPowerCableMeshes(BuildPowerCableInfoSingle);

        //Update grasses
        TerrainGrassManager.TryUpdateGrassFromPowerCable(BuildPowerCableInfoSingle, false);


    }

    /// <summary>
    /// Same sequence as a placement rebuild, but it finishes by executing the chunk recreation
    /// queue at once instead of only queuing this cable's chunk.
    /// </summary>
    public void ReCreateMeshAndRebuild()
        
    {
        BMF.RecaluclateBuildPowerCableInfoSingle(ref BuildPowerCableInfoSingle, false);

        //Recreate Mesh
        TerrainMeshChunkRecreator.TryAddMeshChunkToRecreate(this);

        //Recalculate neighbours
        BMF.RecalculateNeighbourPowerCableMeshes(BuildPowerCableInfoSingle);

        BMF.RecreateMeshCollider(BuildPowerCableInfoSingle, MeshCollider, MeshFilterHighLight);

        // Flushes every queued chunk now, including any queued by other callers.
        TerrainMeshChunkRecreator.ExecuteTerrainChunkRecreation();
    }

    /// <summary>
    /// Puts the collider on the solid layer when the roof is visible. It also does so for an active
    /// block whose chunk Y index is at or below CAVE_TRANSPARENT_LAYER. Otherwise the collider goes
    /// to the transparent layer. For example, with that layer at 2 and the roof hidden, an active
    /// block in chunk y=1 stays solid, while one in chunk y=3 becomes transparent.
    /// </summary>
    public override void ResetTransparency()
    {
        TerrainBlock t = TerrainBlockT();
        BUILD_TRANSPARENT_MODE btm = TransparentLayerManager.GetBuildTransparentMode(t);

        int cutOffLevel = TransparentLayerManager.CAVE_TRANSPARENT_LAYER;
        //Nur Caves bei +1
        bool cutOffCondition = t.IsActive && cutOffLevel >= t.TerrainChunk3Y.TerrainChunkIndex.y
             && !TransparentLayerManager.IsRoofVisible(btm);

        if (TransparentLayerManager.IsRoofVisible(btm) || cutOffCondition)
        {
            MeshCollider.gameObject.layer = Settings.LAYER_BUILDCOMPONENT;
        }
        else
        {
            MeshCollider.gameObject.layer = Settings.LAYER_BUILDCOMPONENT_TRANSPARENT;
        }

    }
    /// <summary>
    /// Same rule as GetMeshTerrainBlock, applied to this cable's own info and block.
    /// </summary>
    public TerrainBlock TerrainBlockT()
    {
        if (BuildPowerCableInfoSingle.Type == TYPE.WALLUP)
        {
            return TF.TerrainBlockBottomBlock(TerrainBlock);
        }
        return TerrainBlock;
    }

    //STATIC
    public static MeshPlane GetRightMeshPlaneFromConnectorType(MeshPlanesInfoPowerCable meshPlaneInfoPowerCable, BuildComponentPowerCable.PC_CONNECTOR_TYPE connectorType)

    {
        // Checks the connector values one by one; the first match returns its plane.
        if (connectorType == PC_CONNECTOR_TYPE.STRAIGHT_OPEN)
        {
            return meshPlaneInfoPowerCable.MeshPlanePowerCable_S_Straight_Open;
        }
        else if (connectorType == PC_CONNECTOR_TYPE.STRAIGHT_CLOSED)
        {
            return meshPlaneInfoPowerCable.MeshPlanePowerCable_S_Straight_Closed;
        }
        else if (connectorType == PC_CONNECTOR_TYPE.SHORT_OPEN)
        {
            return meshPlaneInfoPowerCable.MeshPlanePowerCable_S_Short_Open;
        }
        else if (connectorType == PC_CONNECTOR_TYPE.SHORT_CLOSED)
        {
            return meshPlaneInfoPowerCable.MeshPlanePowerCable_S_Short_Closed;
        }
        else if (connectorType == PC_CONNECTOR_TYPE.CORNERDOWN_OPEN)
        {
            return meshPlaneInfoPowerCable.MeshPlanePowerCable_S_CornerDown_Open;
        }
        else if (connectorType == PC_CONNECTOR_TYPE.CORNERDOWN_CLOSED)
        {
            return meshPlaneInfoPowerCable.MeshPlanePowerCable_S_CornerDown_Closed;
        }
        else if (connectorType == PC_CONNECTOR_TYPE.CORNERUP_OPEN)
        {
            return meshPlaneInfoPowerCable.MeshPlanePowerCable_S_CornerUp_Open;
        }
        else if (connectorType == PC_CONNECTOR_TYPE.CORNERUP_CLOSED)
        {
            return meshPlaneInfoPowerCable.MeshPlanePowerCable_S_CornerUp_Closed;
        }
        else if (connectorType == PC_CONNECTOR_TYPE.WALL_SLOT)
        {
            return meshPlaneInfoPowerCable.MeshPlanePowerCable_M_WallSlot;
        }
        else if (connectorType == PC_CONNECTOR_TYPE.STRAIGHT_WALLUP_OPEN)
        {
            return meshPlaneInfoPowerCable.MeshPlanePowerCable_S_WallUp_Straight_Open;
        }
        else if (connectorType == PC_CONNECTOR_TYPE.STRAIGHT_WALLUP_CLOSED)
        {
            return meshPlaneInfoPowerCable.MeshPlanePowerCable_S_WallUp_Straight_Closed;
        }
        else if (connectorType == PC_CONNECTOR_TYPE.STRAIGHT_WALLDOWN_OPEN)
        {
            return meshPlaneInfoPowerCable.MeshPlanePowerCable_S_WallDown_Straight_Open;
        }
        else if (connectorType == PC_CONNECTOR_TYPE.STRAIGHT_WALLDOWN_CLOSED)
        {
            return meshPlaneInfoPowerCable.MeshPlanePowerCable_S_WallDown_Straight_Closed;
        }
        else if (connectorType == PC_CONNECTOR_TYPE.WALLUP_UP_OPEN)
        {
            return meshPlaneInfoPowerCable.MeshPlanePowerCable_WU_WallUp_Short_Open;
        }
        else if (connectorType == PC_CONNECTOR_TYPE.WALLUP_UP_CLOSED)
        {
            return meshPlaneInfoPowerCable.MeshPlanePowerCable_WU_WallUp_Short_Closed;
        }
        else if (connectorType == PC_CONNECTOR_TYPE.WALLUP_DOWN_OPEN)
        {
            return meshPlaneInfoPowerCable.MeshPlanePowerCable_WU_WallDown_Short_Open;
        }
        else if (connectorType == PC_CONNECTOR_TYPE.WALLUP_DOWN_CLOSED)
        {
            return meshPlaneInfoPowerCable.MeshPlanePowerCable_WU_WallDown_Short_Closed;
        }
        // Reached for NULL and for any connector value not listed above.
        return meshPlaneInfoPowerCable.MeshPlanePowerCable_Null;
    }

    /// <summary>
    /// Maps each mid type other than NULL to its plane, and falls back to the null plane otherwise.
    /// </summary>
    public static MeshPlane GetRightMeshPlaneFromMidType(MeshPlanesInfoPowerCable meshPlaneInfoPowerCable, BuildComponentPowerCable.PC_MID_TYPE midType)

    {
        if (midType == PC_MID_TYPE.SINGLE)
        {
            return meshPlaneInfoPowerCable.MeshPlanePowerCable_M_Single;
        }
        else if (midType == PC_MID_TYPE.STRAIGHT)
        {
            return meshPlaneInfoPowerCable.MeshPlanePowerCable_M_Straight;
        }
        else if (midType == PC_MID_TYPE.CORNER)
        {
            return meshPlaneInfoPowerCable.MeshPlanePowerCable_M_Corner;
        }
        else if (midType == PC_MID_TYPE.TRI)
        {
            return meshPlaneInfoPowerCable.MeshPlanePowerCable_M_Tri;
        }
        else if (midType == PC_MID_TYPE.ALL)
        {
            return meshPlaneInfoPowerCable.MeshPlanePowerCable_M_All;
        }
        else if (midType == PC_MID_TYPE.WALL_UP)
        {
            return meshPlaneInfoPowerCable.MeshPlanePowerCable_M_WallUp;
        }
        else if (midType == PC_MID_TYPE.WALL_DOWN)
        {
            return meshPlaneInfoPowerCable.MeshPlanePowerCable_M_WallDown;
        }
        else if (midType == PC_MID_TYPE.WALL_UPDOWN)
        {
            return meshPlaneInfoPowerCable.MeshPlanePowerCable_M_WallUpDown;
        }
        return meshPlaneInfoPowerCable.MeshPlanePowerCable_Null;
    }


}
