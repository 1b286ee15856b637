/// <summary>
/// Blueprint of a roof; it already has the shape the finished part joins its neighbours with.
/// </summary>
public class BuildComponentPreRoof : BuildComponentPre
{
    public BuildConstructionInfoSingle BuildConstructionInfoSingle;
}
