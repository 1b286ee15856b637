/*
 * Runs a fence door piece: it finds the block in front of the door, builds its connector info, and
 * shows or hides the left and right side pieces by connector type. InitBuildComponentFenceDoor
 * recalculates the connectors, sets the TPNL from the owning AI player and gives the three main
 * renderers one material. LoadBuildComponentFenceDoor sets up the same block and info, but it
 * neither recalculates the connectors nor sets the TPNL. ResetTransparency reapplies the side
 * visibility when the piece is visible.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuildComponentFenceDoor : BuildComponentDoor
{
	/// <summary>
	/// Connector state for each side; SetMeshes treats OPEN and CLOSED alike, and only NULL hides a
	/// side.
	/// </summary>
	public enum F_CONNECTOR_TYPE
	{
		NULL,
		OPEN,
		CLOSED
	}

    /// <summary>
    /// The block one step along the door's rotated local +z axis from its own block.
    /// </summary>
    public TerrainBlock TerrainBlockFront;

    public BuildFenceDoorInfoSingle BuildFenceDoorInfoSingle = default(BuildFenceDoorInfoSingle);

	[SerializeField]
	private MeshRenderer meshRendererLeft;
	[SerializeField]
	private MeshRenderer meshRendererDoor;
	[SerializeField]
	private MeshRenderer meshRendererRight;
	/// <summary>
	/// The second renderers may be left unassigned and are checked for null; the main renderers and
	/// colliders are not.
	/// </summary>
	[SerializeField]
	private MeshRenderer meshRendererLeft2;
	[SerializeField]
	private MeshRenderer meshRendererDoor2;
	[SerializeField]
	private MeshRenderer meshRendererRight2;
	[SerializeField]
	private MeshCollider meshColliderLeft;
	[SerializeField]
	private MeshCollider meshColliderDoor;
	[SerializeField]
	private MeshCollider meshColliderRight;

	public void InitBuildComponentFenceDoor()
	{
		// The offset (0,0,1) is rotated by RotationType and added to the door's block index. For
		// example, a door at (4,0,7) whose rotation leaves the offset unchanged gets the block at
		// (4,0,8).
		this.TerrainBlockFront = TerrainHelper.GetTerrainBlockAtIndex(BuildingManager.GetRotatetTerrainBlockIndex(new Vector3Int(0, 0, 1), this.RotationType) + this.TerrainBlock.TerrainBlockIndex);
		BuildModeFence.SetUpBuildModeInfoFenceDoorSingle(ref this.BuildFenceDoorInfoSingle, this);
		// This runs after the set-up, so the connector recalculation works on the filled info and
		// then applies it to the renderers.
		this.RecalculateMesh();
		this.SetTPNL(this.NTIdentity.GetAIPlayer().TPNL);

		// Only the three main renderers get the material; Left2, Door2 and Right2 are not assigned
		// one here.
		this.meshRendererLeft.sharedMaterial = this.BuildWallManager.GetFenceDoorMaterial(this.ItemBuildComponent);
		this.meshRendererDoor.sharedMaterial = this.BuildWallManager.GetFenceDoorMaterial(this.ItemBuildComponent);
		this.meshRendererRight.sharedMaterial = this.BuildWallManager.GetFenceDoorMaterial(this.ItemBuildComponent);
	}

	public void LoadBuildComponentFenceDoor(SaveBuildComponentFenceDoor save)
	{
		this.TerrainBlockFront = TerrainHelper.GetTerrainBlockAtIndex(BuildingManager.GetRotatetTerrainBlockIndex(new Vector3Int(0, 0, 1), this.RotationType) + this.TerrainBlock.TerrainBlockIndex);
		// The connectors are not recalculated here, so the side renderers and colliders keep their
		// current state until RecalculateMesh or a visible ResetTransparency runs.
		BuildModeFence.SetUpBuildModeInfoFenceDoorSingle(ref this.BuildFenceDoorInfoSingle, this);

		this.meshRendererLeft.sharedMaterial = this.BuildWallManager.GetFenceDoorMaterial(this.ItemBuildComponent);
		this.meshRendererDoor.sharedMaterial = this.BuildWallManager.GetFenceDoorMaterial(this.ItemBuildComponent);
		this.meshRendererRight.sharedMaterial = this.BuildWallManager.GetFenceDoorMaterial(this.ItemBuildComponent);
	}

	public override TerrainBlock GetValidTerrainBlockForNpcBuild(TerrainBlock terrainBlockStart, uint tpnl, ref Vector3 endRotation, HashSet<TerrainNavLevel> invalidTerrainNavLevels)
	{
		return BuildModeFence.TryGetTerrainBlockSourounding(terrainBlockStart, this.TerrainBlock, tpnl, ref endRotation, invalidTerrainNavLevels);
	}

	public void RecalculateMesh()
	{
		BuildModeFence.RecaluclateFenceDoor(ref this.BuildFenceDoorInfoSingle);
		this.SetMeshes();
	}

    public override void ResetTransparency()
    {
        base.ResetTransparency();
        // When the piece is visible, this puts the sides' on/off state back in line with the
        // connectors after the base reset.
        if (this.BuildComponentTransparentConroller.IsVisible)
        {
            this.SetMeshes();
        }
    }

    private void SetMeshes()
    {
        // Example: ConnectorL NULL with ConnectorR CLOSED disables the left renderers and collider
        // and enables the right ones. The door renderer and collider are never changed here.
        if (this.BuildFenceDoorInfoSingle.ConnectorL == BuildComponentFenceDoor.F_CONNECTOR_TYPE.NULL)
        {
            this.meshRendererLeft.enabled = false;
            if (this.meshRendererLeft2 != null)
            {
                this.meshRendererLeft2.enabled = false;
            }
            this.meshColliderLeft.enabled = false;
        }
        if (this.BuildFenceDoorInfoSingle.ConnectorL == BuildComponentFenceDoor.F_CONNECTOR_TYPE.OPEN)
        {
            this.meshRendererLeft.enabled = true;
            if (this.meshRendererLeft2 != null)
            {
                this.meshRendererLeft2.enabled = true;
            }
            this.meshColliderLeft.enabled = true;
        }
        if (this.BuildFenceDoorInfoSingle.ConnectorL == BuildComponentFenceDoor.F_CONNECTOR_TYPE.CLOSED)
        {
            this.meshRendererLeft.enabled = true;
            if (this.meshRendererLeft2 != null)
            {
                this.meshRendererLeft2.enabled = true;
            }
            this.meshColliderLeft.enabled = true;
        }

        // The right side follows the same rules; a value outside the three enum members leaves
        // that side as it was.
        if (this.BuildFenceDoorInfoSingle.ConnectorR == BuildComponentFenceDoor.F_CONNECTOR_TYPE.NULL)
        {
            this.meshRendererRight.enabled = false;
            if (this.meshRendererRight2 != null)
            {
                this.meshRendererRight2.enabled = false;
            }
            this.meshColliderRight.enabled = false;
        }
        if (this.BuildFenceDoorInfoSingle.ConnectorR == BuildComponentFenceDoor.F_CONNECTOR_TYPE.OPEN)
        {
            this.meshRendererRight.enabled = true;
            if (this.meshRendererRight2 != null)
            {
                this.meshRendererRight2.enabled = true;
            }
            this.meshColliderRight.enabled = true;
        }
        if (this.BuildFenceDoorInfoSingle.ConnectorR == BuildComponentFenceDoor.F_CONNECTOR_TYPE.CLOSED)
        {
            this.meshRendererRight.enabled = true;
            if (this.meshRendererRight2 != null)
            {
                this.meshRendererRight2.enabled = true;
            }
            this.meshColliderRight.enabled = true;
        }
    }
}
