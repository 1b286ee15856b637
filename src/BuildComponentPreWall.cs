/// <summary>
/// Blueprint of a wall part (Wall); it already has the wall shape the finished part joins its neighbours with.
/// </summary>
public class BuildComponentPreWall : BuildComponentPre
{
    public BuildWallInfoSingle BuildWallInfoSingle;
}
