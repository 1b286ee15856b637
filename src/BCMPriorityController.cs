using UnityEngine;

/// <summary>
/// Work priority of a build component, blueprint or zone, from 0 (not searched by priority) to
/// Settings.MAX_PRIORITY_CONSTRUCTIONS. A change is applied at once and sent to the others as a
/// state update.
/// </summary>
public class BCMPriorityController
{
    public const int DEFAULT_PRIORITY = 5;

    public int Priority = DEFAULT_PRIORITY;

    /// <summary>
    /// The component, blueprint or zone the priority belongs to.
    /// </summary>
    public object ReferencedObject;

    public void Init(object referencedObject)
    {
        this.ReferencedObject = referencedObject;
    }

    public void Load(SaveBCMPriorityController save, object referencedObject)
    {
        this.ReferencedObject = referencedObject;
        this.Priority = Mathf.Clamp(save.Priority, 0, Settings.MAX_PRIORITY_CONSTRUCTIONS);
    }

    public SaveBCMPriorityController Save()
    {
        return new SaveBCMPriorityController
        {
            Priority = this.Priority
        };
    }

    /// <summary>
    /// Raises or lowers the priority by delta within 0 and the maximum; nothing is sent when it
    /// stays the same.
    /// </summary>
    public void ChangePriority(int delta)
    {
        int priority = Mathf.Clamp(this.Priority + delta, 0, Settings.MAX_PRIORITY_CONSTRUCTIONS);
        if (priority == this.Priority)
        {
            return;
        }
        NTS_StateUpdateBCMPriority nts = new NTS_StateUpdateBCMPriority
        {
            NTIdentityIDBuildComponent = GetNTIdentityID(),
            Priority = priority
        };
        NTSetBCMPriorityClient(nts);
        MainManager.NetworkMainManager.NetworkStateUpdateManager.NTStateUpdateContollerBCMPriority.AddStateUpdate(nts.NTIdentityIDBuildComponent, nts);
    }

    public void NTSetBCMPriorityClient(NTS_StateUpdateBCMPriority nts)
    {
        this.Priority = Mathf.Clamp(nts.Priority, 0, Settings.MAX_PRIORITY_CONSTRUCTIONS);
        BuildComponent buildComponent = this.ReferencedObject as BuildComponent;
        if (buildComponent != null)
        {
            PlayerBuildComponentController.TryReInitBuildComponent(buildComponent);
        }
    }

    private int GetNTIdentityID()
    {
        if (this.ReferencedObject is BuildComponentBase)
        {
            return ((BuildComponentBase)this.ReferencedObject).NTIdentity.ID;
        }
        if (this.ReferencedObject is TerrainZone)
        {
            return ((TerrainZone)this.ReferencedObject).NTIdentity.ID;
        }
        return -1;
    }
}
