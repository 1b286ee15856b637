using UnityEngine;

/// <summary>
/// Status of a blueprint (BuildComponentPre): it can be found by combat and selection like any
/// status controller, but has no health of its own beyond the item's.
/// </summary>
public class BuildComponentStatusControllerPre : StatusController
{
    public BuildComponentPre BuildComponentPre;

    public void Init(BuildComponentPre buildComponentPre)
    {
        base.Init(buildComponentPre, NTTimeManager.NTTimeGame);
        this.BuildComponentPre = buildComponentPre;
        this.MaxHealth = buildComponentPre.ItemBuildComponent.PSIBuildStatus.Health;
        this.CurrentHealth = this.MaxHealth;
    }

    public override NTIdentity GetNTIdentity()
    {
        return this.BuildComponentPre == null ? base.GetNTIdentity() : this.BuildComponentPre.NTIdentity;
    }

    public override string GetName()
    {
        return this.BuildComponentPre == null ? base.GetName() : this.BuildComponentPre.GetName();
    }

    public override TerrainBlock GetTerrainBlockOfStatusController()
    {
        return this.BuildComponentPre == null ? base.GetTerrainBlockOfStatusController() : this.BuildComponentPre.TerrainBlock;
    }
}
