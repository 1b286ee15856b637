/// <summary>
/// Blueprint of a part set into or onto a wall (OnWall).
/// </summary>
public class BuildComponentPreOnWall : BuildComponentPre
{
}
