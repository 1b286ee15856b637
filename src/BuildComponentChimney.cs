/*
 * Handles a chimney placed as a construction-floor build component, with its smoke particles,
 * chimney material and neighbouring roof meshes. InitBuildComponentChimney serves a fresh
 * placement: it sets up the single construction info, rebuilds its own mesh and the neighbouring
 * roofs, applies the speed and material, and registers with the construction manager.
 * LoadBuildComponentChimney repeats only the setup, speed and material steps. Destroying the
 * chimney rebuilds the neighbouring roofs after the base teardown. Both NPC build lookups go
 * through one floor-style terrain block search, and resetting transparency also shows or hides the
 * smoke along with the roof.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuildComponentChimney : BuildComponentConstructionFloor
{
    [SerializeField]
    TParticleSystem tParticleSystemSmoke;
    [SerializeField]
    ParticleSystemRenderer particleSystemRenderer;
    [SerializeField]
    TMaterialSingle tMaterialSingle;
    [SerializeField]
    MeshRenderer meshRenderer;
    [SerializeField]
    MeshCollider meshCollider;

    public void InitBuildComponentChimney()
    {
        BMF.SetUpBuildModeInfoConstructionSingle(ref BuildConstructionInfoSingle, this, true, false);
        RecalculateMesh();

        // Neighbouring roof meshes are rebuilt here and again in DestroyBuildComponent, so both
        // adding and removing the chimney updates them.
        BMF.RecalculateNeighbourRoofsMeshes(this.TerrainBlock);

        this.SetAllSpeeds(NTTimeManager.SPEED_MODIFIER);
        MainManager.BuildingManager.BuildConstructionManager.AddBuildComponent(this);

        this.tMaterialSingle.MaterialType = this.ItemBuildComponent.PSIBuildMaterial.TMaterialType0;
        // Casting the item to ItemBuildComponentRoof gives access to MaterialChimney; any other
        // item type throws InvalidCastException.
        this.meshRenderer.sharedMaterial = ((ItemBuildComponentRoof)(object)this.ItemBuildComponent).MaterialChimney;
    }

    public void LoadBuildComponentChimney(SaveBuildComponentChimney save)
    {
        // Unlike Init, this skips RecalculateMesh, the neighbour roof rebuild and registration
        // with the construction manager.
        BMF.SetUpBuildModeInfoConstructionSingle(ref BuildConstructionInfoSingle, this, true, false);
        this.SetAllSpeeds(NTTimeManager.SPEED_MODIFIER);

        this.tMaterialSingle.MaterialType = this.ItemBuildComponent.PSIBuildMaterial.TMaterialType0;
        this.meshRenderer.sharedMaterial = ((ItemBuildComponentRoof)(object)this.ItemBuildComponent).MaterialChimney;
    }

    public override void DestroyBuildComponent(long timeStamp)
    {
        base.DestroyBuildComponent(timeStamp);
        // The neighbours are recalculated only after the base teardown has run.
        BMF.RecalculateNeighbourRoofsMeshes(this.TerrainBlock);
    }

    public void RecalculateMesh()
    {
        BMF.RecaluclateBuildRoofInfoSingle(ref BuildConstructionInfoSingle);
    }

    public override void SetAllSpeeds(float speedModifier)
    {
        base.SetAllSpeeds(speedModifier);
        // Gives the smoke simulation the same speed modifier that the base applies to the rest of
        // the component.
        this.tParticleSystemSmoke.SetSimulationSpeed(speedModifier);
    }

    public override TerrainBlock GetValidTerrainBlockForNpcBuild(TerrainBlock terrainBlockStart, uint tpnl, ref Vector3 endRotation, HashSet<TerrainNavLevel> invalidTerrainNavLevels)
    {
        return BMF.TryGetTerrainBlockBuildConstructionFloor(terrainBlockStart, this.TerrainBlock, tpnl, ref endRotation, invalidTerrainNavLevels);
    }

    public override TerrainBlock GetValidTerrainBlockForNpcBuild(Creature creature, ref float endRotation, HashSet<TerrainNavLevel> invalidTerrainNavLevels = null)
    {
        // Delegates to the move-controller overload, so the invalidTerrainNavLevels passed in is
        // ignored and null is used instead.
        return GetValidTerrainBlockForNpcJobActionBuild(Creature.TryGetMoveControllerOfCreature(creature), ref endRotation);
    }

    public override TerrainBlock GetValidTerrainBlockForNpcJobActionBuild(MoveController moveController, ref Vector3 endRotation)
    {
        return BMF.TryGetTerrainBlockBuildConstructionFloor(moveController.GetCurrentTerrainBlock(), this.TerrainBlock, moveController.TPNL, ref endRotation, null);
    }

    public override void ResetTransparency()
    {
        this.BuildComponentTransparentConroller.ResetTransparencyRoof();

        BUILD_TRANSPARENT_MODE mode = TransparentLayerManager.GetBuildTransparentMode(this.TerrainBlock);
        // The smoke is visible only when the roof is visible in this block's current transparent
        // mode.
        this.tParticleSystemSmoke.SetVisible(TransparentLayerManager.IsRoofVisible(mode));
    }
}
