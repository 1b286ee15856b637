/// <summary>
/// Blueprint of a wall part (WindowFrame); it already has the wall shape the finished part joins its neighbours with.
/// </summary>
public class BuildComponentPreWindowFrame : BuildComponentPre
{
    public BuildWallInfoSingle BuildWallInfoSingle;
}
