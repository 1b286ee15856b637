/// <summary>
/// The links of one reactor part to the other parts of its plant: at most one reactor, one
/// console and one cooling unit. Links are set from both sides by BuildReactorManager.
/// </summary>
public class ReactorComponentConnector
{
    public BuildComponentReactorComponent BuildComponentReactor;
    public BuildComponentReactorComponent BuildComponentConsole;
    public BuildComponentReactorComponent BuildComponentCooling;

    private static BuildReactorManager.COMPONENT_TYPE GetComponentType(BuildComponentReactorComponent b)
    {
        return b.ItemBuildComponentReactorComponent.PSIBuildComponentReactorComponent.ComponentType;
    }

    /// <summary>
    /// Puts the part into the slot of its kind if that slot is free. Returns whether it is linked
    /// afterwards.
    /// </summary>
    public bool TryLinkBuildComponent(BuildComponentReactorComponent b)
    {
        if (b == null)
        {
            return false;
        }
        switch (GetComponentType(b))
        {
            case BuildReactorManager.COMPONENT_TYPE.REACTOR:
                if (this.BuildComponentReactor == null)
                {
                    this.BuildComponentReactor = b;
                }
                return this.BuildComponentReactor == b;
            case BuildReactorManager.COMPONENT_TYPE.CONSOLE:
                if (this.BuildComponentConsole == null)
                {
                    this.BuildComponentConsole = b;
                }
                return this.BuildComponentConsole == b;
            case BuildReactorManager.COMPONENT_TYPE.COOLING:
                if (this.BuildComponentCooling == null)
                {
                    this.BuildComponentCooling = b;
                }
                return this.BuildComponentCooling == b;
        }
        return false;
    }

    /// <summary>
    /// Empties whichever slot holds the part.
    /// </summary>
    public void TryUnlinkBuildComponent(BuildComponentReactorComponent b)
    {
        if (b == null)
        {
            return;
        }
        if (this.BuildComponentReactor == b)
        {
            this.BuildComponentReactor = null;
        }
        if (this.BuildComponentConsole == b)
        {
            this.BuildComponentConsole = null;
        }
        if (this.BuildComponentCooling == b)
        {
            this.BuildComponentCooling = null;
        }
    }

    /// <summary>
    /// True when the slot of the part's kind holds exactly this part.
    /// </summary>
    public bool IsBuildComponentOfKindLinked(BuildComponentReactorComponent b)
    {
        if (b == null)
        {
            return false;
        }
        switch (GetComponentType(b))
        {
            case BuildReactorManager.COMPONENT_TYPE.REACTOR:
                return this.BuildComponentReactor == b;
            case BuildReactorManager.COMPONENT_TYPE.CONSOLE:
                return this.BuildComponentConsole == b;
            case BuildReactorManager.COMPONENT_TYPE.COOLING:
                return this.BuildComponentCooling == b;
        }
        return false;
    }

    public void Clear()
    {
        this.BuildComponentReactor = null;
        this.BuildComponentConsole = null;
        this.BuildComponentCooling = null;
    }
}
