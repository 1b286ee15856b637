/// <summary>
/// Blueprint of a foundation; it already has the shape the finished part joins its neighbours with.
/// </summary>
public class BuildComponentPreFoundation : BuildComponentPre
{
    public BuildConstructionInfoSingle BuildConstructionInfoSingle;
}
