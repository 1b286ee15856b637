using System.Collections.Generic;

/// <summary>
/// The build components that belong to an AI controller (a nest and its parts, a camp), around
/// which its creatures are given their idle jobs.
/// </summary>
public class AICItemsController
{
    public List<BuildComponent> BuildComponents = new List<BuildComponent>();

    private List<BuildComponent> buildComponentsSL = new List<BuildComponent>();

    public void AddBuildComponent(BuildComponent buildComponent)
    {
        if (buildComponent != null && !BuildComponents.Contains(buildComponent))
        {
            BuildComponents.Add(buildComponent);
        }
    }

    public void RemoveBuildComponent(BuildComponent buildComponent)
    {
        BuildComponents.Remove(buildComponent);
    }

    /// <summary>
    /// The components still standing as a shuffled list (network random, so every peer gets the
    /// same order), so the creatures spread over them. The list is reused by the next call.
    /// </summary>
    public List<BuildComponent> GetBuildComponentsSL()
    {
        BuildComponents.RemoveAll(b => b == null);

        buildComponentsSL.Clear();
        buildComponentsSL.AddRange(BuildComponents);
        TRandom.ShuffleListRandom(buildComponentsSL);

        return buildComponentsSL;
    }
}
