/// <summary>
/// Blueprint of a part set into or onto a wall (WallSlotComponent).
/// </summary>
public class BuildComponentPreWallSlotComponent : BuildComponentPre
{
}
