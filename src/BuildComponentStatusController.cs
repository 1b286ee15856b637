using UnityEngine;

/// <summary>
/// Health of a finished build component. The maximum comes from the item (PSIBuildStatus.Health),
/// damage and repair go through the component's BCR, and combat aims at the item's aim position
/// turned with the component.
/// </summary>
public class BuildComponentStatusController : StatusController
{
    public BuildComponent BuildComponent;

    public void Init(BuildComponent buildComponent, long timeStamp)
    {
        base.Init(buildComponent, timeStamp);
        this.BuildComponent = buildComponent;
        this.MaxHealth = buildComponent.ItemBuildComponent.PSIBuildStatus.Health;
        this.CurrentHealth = this.MaxHealth;
    }

    public float GetCurrentHealth()
    {
        return this.CurrentHealth;
    }

    public bool IsMaxHealth()
    {
        return this.CurrentHealth >= this.MaxHealth;
    }

    /// <summary>
    /// Components whose item blocks destruction stay at 0 health instead of being destroyed.
    /// </summary>
    public bool IsDestroyBlocked()
    {
        return this.BuildComponent != null && this.BuildComponent.ItemBuildComponent.PSIBuildStatus.IsDestroyBlocked;
    }

    public override NTIdentity GetNTIdentity()
    {
        return this.BuildComponent == null ? base.GetNTIdentity() : this.BuildComponent.NTIdentity;
    }

    public override string GetName()
    {
        return this.BuildComponent == null ? base.GetName() : this.BuildComponent.GetName();
    }

    public override TerrainBlock GetTerrainBlockOfStatusController()
    {
        return this.BuildComponent == null ? base.GetTerrainBlockOfStatusController() : this.BuildComponent.TerrainBlock;
    }

    /// <summary>
    /// The item's aim position, turned with the component, from the component's position.
    /// </summary>
    public override Vector3 GetAimMiddlePosition()
    {
        if (this.BuildComponent == null)
        {
            return base.GetAimMiddlePosition();
        }
        return BuildingManager.GetPointOfBuildComponent(this.BuildComponent, this.BuildComponent.ItemBuildComponent.PSIBuildStatus.AimPosition);
    }
}
