/// <summary>
/// Blueprint of a wall part (DoorFrame); it already has the wall shape the finished part joins its neighbours with.
/// </summary>
public class BuildComponentPreDoorFrame : BuildComponentPre
{
    public BuildWallInfoSingle BuildWallInfoSingle;
}
