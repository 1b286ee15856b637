/*
 * Keeps a fence piece's collider mesh and its registrations in step with the world. Initialising
 * builds the mesh, registers the piece with the building mesh manager, and queues the terrain
 * chunk and neighbouring fences for rebuilding. Loading only sets up and registers the piece, and
 * destroying it undoes the registration and queues the same rebuilds.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuildComponentFence : BuildComponent
{
	public enum F_CONNECTOR_TYPE
    {
		NULL,
		OPEN,
		CLOSED
	}

	[SerializeField]
	public Material MaterialN;
	[SerializeField]
	public MeshCollider MeshCollider;

	public void InitBuildComponentFence()
	{
		// Each piece gets its own empty mesh, so the in-place rewrites in RecalculateMesh touch
		// only this piece.
		this.MeshCollider.sharedMesh = new Mesh();
		BuildModeFence.SetUpBuildModeInfoFenceSingle(ref this.BuildFenceInfoSingle, this);
		this.RecalculateMesh();
		MainManager.BuildingManager.BuildMeshManager.AddBuildComponent(this);
		TerrainMeshChunkRecreator.TryAddMeshChunkToRecreate(this);
		BuildModeFence.RecalculateNeighbourFenceMeshes(this.TerrainBlock);
	}

	public void LoadBuildComponentFence(SaveBuildComponentFence save)
	{
		// Unlike initialisation, the mesh stays empty here and no neighbours or chunk are rebuilt.
		this.MeshCollider.sharedMesh = new Mesh();
		BuildModeFence.SetUpBuildModeInfoFenceSingle(ref this.BuildFenceInfoSingle, this);
		MainManager.BuildingManager.BuildMeshManager.AddBuildComponent(this);
	}

	public override void DestroyBuildComponent(long timeStamp)
	{
		// Base teardown runs first; then the piece leaves the mesh manager, and its chunk and
		// neighbours are rebuilt without it.
		base.DestroyBuildComponent(timeStamp);
		MainManager.BuildingManager.BuildMeshManager.RemoveBuildComponent(this);
		TerrainMeshChunkRecreator.TryAddMeshChunkToRecreate(this);
		BuildModeFence.RecalculateNeighbourFenceMeshes(this.TerrainBlock);
	}

	public void RecalculateMesh()
    {
		BuildModeFence.RecaluclateBuildFenceInfoSingle(ref this.BuildFenceInfoSingle, this.ItemBuildComponent);
		TerrainMeshCreator.CreateCreateBuildComponentFenceMeshSingle(this.BuildFenceInfoSingle, this.MeshCollider.sharedMesh, this.ItemBuildComponent as ItemBuildComponentFence);
		// Toggling the collider off and on makes it rebuild its physics shape from the mesh that
		// was just rewritten in place.
		this.MeshCollider.enabled = false;
		this.MeshCollider.enabled = true;
	}

	public static MeshPlane GetRightMeshPlane(MeshPlanesInfoFence meshPlaneInfoFence, BuildComponentFence.F_CONNECTOR_TYPE connectorType)
	{
		// Example: OPEN returns MeshPlanePlankOpen, while NULL and any value outside the enum
		// return MeshPlaneBaseNormal.
		switch (connectorType)
		{
			case BuildComponentFence.F_CONNECTOR_TYPE.NULL:
				return meshPlaneInfoFence.MeshPlaneBaseNormal;
			case BuildComponentFence.F_CONNECTOR_TYPE.OPEN:
				return meshPlaneInfoFence.MeshPlanePlankOpen;
			case BuildComponentFence.F_CONNECTOR_TYPE.CLOSED:
				return meshPlaneInfoFence.MeshPlanePlankClosed;
			default:
				return meshPlaneInfoFence.MeshPlaneBaseNormal;
		}
	}

	public override TerrainBlock GetValidTerrainBlockForNpcBuild(TerrainBlock terrainBlockStart, uint tpnl, ref Vector3 endRotation, HashSet<TerrainNavLevel> invalidTerrainNavLevels)
	{
		return BuildModeFence.TryGetTerrainBlockSourounding(terrainBlockStart, this.TerrainBlock, tpnl, ref endRotation, invalidTerrainNavLevels);
	}
}
