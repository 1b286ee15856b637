using System.Collections.Generic;

/// <summary>
/// The build components an attack group was sent to destroy (attacks of type BUILDCOMPONENTS).
/// Destroyed components drop out by themselves.
/// </summary>
public class AICAttackTargetsController
{
    public List<BuildComponent> BuildComponents = new List<BuildComponent>();

    public void Clear()
    {
        BuildComponents.Clear();
    }

    public void AddBuildComponent(BuildComponent buildComponent)
    {
        if (buildComponent != null && !BuildComponents.Contains(buildComponent))
        {
            BuildComponents.Add(buildComponent);
        }
    }

    public bool Contains(BuildComponent buildComponent)
    {
        return buildComponent != null && BuildComponents.Contains(buildComponent);
    }

    /// <summary>
    /// The components still standing.
    /// </summary>
    public List<BuildComponent> GetBuildComponents()
    {
        BuildComponents.RemoveAll(b => b == null || b.BuildComponentStatusController == null || b.BuildComponentStatusController.IsDead());
        return BuildComponents;
    }
}
